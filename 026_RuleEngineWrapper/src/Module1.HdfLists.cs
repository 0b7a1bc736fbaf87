/*
 * Most helpers here treat their argument as a pointer whose first 8 bytes hold a native address,
 * and they read it, shift it by a fixed element size, compare it, copy it or overwrite it. Each
 * accessor has its element stride built in: 4 bytes for float data, 8 for pointer lists, 24 for
 * FMSGroupInfo, 32 for StiffElemAdj and FMSLDCSData, and 48 for FMSGroupResult. The Advance
 * methods step by the same 24 and 48. AllocAvgData and AllocCjmArray provide storage: they check
 * the count against a bound, then pick axnr or @new by byte size. DestroyCkg, DestroyCko and
 * DestroyCmp pass the stored address to a cleanup routine before handing it to the sized delete.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using NativeLayouts;

#pragma warning disable CS0169
#pragma warning disable CS0649

internal partial class Module1
{
    /// <summary>
    /// Sized form of native delete, where p0 is the block and p1 its byte count. DestroyCkg,
    /// DestroyCko and DestroyCmp pass 24, 80 and 32 here. The PreserveSig and Unmanaged flags bind
    /// the declaration to native code, so it has no managed body.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    /// <summary>
    /// Overload that takes a nothrow_t pointer where the other overload takes a byte count.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, nothrow_t* p1);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameCli(Block8Slot087* self, Block8Slot087* _Right) {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Reads the address held in the first 8 bytes of self and returns it moved 16 bytes forward,
    /// so a stored 1000 gives 1016. Nothing at that address is read, so a stored zero simply yields
    /// 16.
    /// </summary>
    internal static unsafe clj* CjoEndPointer(cjo* self) {
        return (clj*)(*(long*)self + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreDifferentCjp(cjp* self, cjp* _Right) {
        return (byte)((*(long*)self == *(long*)_Right) ? 1 : 0) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameCjp(cjp* self, cjp* _Right) {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Clears the 8-byte slot to zero and returns self, so the call can be used inline in an
    /// expression.
    /// </summary>
    internal static unsafe clk* ResetClk(clk* self) {
        *(long*)self = 0;
        return self;
    }

    /// <summary>
    /// Uses a 28-byte offset, not the 16 used by the cjo helpers, so a stored 1000 gives 1028.
    /// CllEndPointerAlt computes the same value.
    /// </summary>
    internal static unsafe bae* CllEndPointer(Record8Bytes92* self) {
        return (bae*)(*(long*)self + 28L);
    }

    /// <summary>
    /// Passes one address to bgrv under two views. ClmAsCnn and ClmAsCno further down perform the
    /// same reinterpretations.
    /// </summary>
    internal static unsafe void ClearClm(Record16_058* self) {
        bgrv((SixteenByteBlock108*)self, (cno*)self);
    }

    /// <summary>
    /// bgfd does the actual copy, with both blocks viewed as Record16_086. Returning self lets
    /// assignments chain.
    /// </summary>
    internal static unsafe NativeBlock16* AssignCih(NativeBlock16* self, NativeBlock16* _Right) {
        bgfd((Record16_086*)self, (Record16_086*)_Right);
        return self;
    }

    /// <summary>
    /// Copies only the first 8 bytes into result. Any further bytes of result keep their old
    /// contents.
    /// </summary>
    internal static unsafe Record8Bytes105* CopyClnToClf(Record16_086* self, Record8Bytes105* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe void DestroyCln(Record16_086* self) {
        bgsa((Block16Long020*)self, (cnp*)self);
    }

    /// <summary>
    /// The cast keeps only the low 8 bits and reads them as signed, so 200 becomes -56 and 300
    /// becomes 44.
    /// </summary>
    internal static unsafe sbyte ReadMetaSByte(int* _Meta) {
        return (sbyte)(*_Meta);
    }

    /// <summary>
    /// Computes base plus _Pos times 32, with the base read from the first 8 bytes of self, so _Pos
    /// 3 lands 96 bytes past the base. There is no length check, so the caller must keep _Pos below
    /// the element count.
    /// </summary>
    internal static unsafe TORNENO.RuleEngine.RuleEngineData.StiffElemAdj* StiffElemAdjAt(SizedNativeBlock06* self, ulong _Pos) {
        return (TORNENO.RuleEngine.RuleEngineData.StiffElemAdj*)((long)(_Pos * 32) + *(long*)self);
    }

    internal static unsafe void FreeClo(SizedNativeBlock06* self) {
        bgfm(self);
    }

    /// <summary>
    /// Returns the stored base as a pointer to pointers, because each element of this list is
    /// itself a MappedNetAttr address.
    /// </summary>
    internal static unsafe CSRS.HDF.MappedNetAttr** MappedNetAttrBegin(clp* self) {
        return (CSRS.HDF.MappedNetAttr**)(*(long*)self);
    }

    internal static unsafe void FreeClp(clp* self) {
        bgfq(self);
    }

    internal static unsafe void FreeClq(SizedNativeBlock48* self) {
        bgfs(self);
    }

    internal static unsafe void AssignClrValue(SizedNativeBlock36* self, cjm* _Val) {
        bgsd(self, _Val);
    }

    internal static unsafe void FreeClr(SizedNativeBlock36* self) {
        bgfu(self);
    }

    internal static unsafe CSRS.HDF.NetAttr** NetAttrBegin(cls* self) {
        return (CSRS.HDF.NetAttr**)(*(long*)self);
    }

    /// <summary>
    /// Computes the same value as NetAttrBegin.
    /// </summary>
    internal static unsafe CSRS.HDF.NetAttr** NetAttrBeginAlt(cls* self) {
        return (CSRS.HDF.NetAttr**)(*(long*)self);
    }

    internal static unsafe void FreeCls(cls* self) {
        bggb(self);
    }

    /// <summary>
    /// bggc initialises the slot through its Block8Item36 view, then self is returned for chaining.
    /// </summary>
    internal static unsafe EightByteBlock14* InitClt(EightByteBlock14* self) {
        bggc((Block8Item36*)self);
        return self;
    }

    /// <summary>
    /// Offset is 32 bytes here, so a stored 1000 yields 1032. CluEndPointer uses the same offset.
    /// </summary>
    internal static unsafe bhz* CltEndPointer(EightByteBlock14* self) {
        return (bhz*)(*(long*)self + 32L);
    }

    internal static unsafe void ReleaseQd(Record16_074* self) {
        bgsi((Block16Long008*)self, (zd*)self);
    }

    internal static unsafe EightByteBlock16* InitClv(EightByteBlock16* self) {
        bggi((EightByteBlock11*)self);
        return self;
    }

    internal static unsafe clw* ClvEndPointer(EightByteBlock16* self) {
        return (clw*)(*(long*)self + 32L);
    }

    internal static unsafe void ReleaseCly(Record16_119* self) {
        bgsj((Block16Long053*)self, (cnt*)self);
    }

    /// <summary>
    /// Stride is 4 bytes, one float, so _Pos 10 lands 40 bytes past the stored base. There is no
    /// range check.
    /// </summary>
    internal static unsafe float* FloatAt(SizedNativeBlock24* self, ulong _Pos) {
        return (float*)((long)(_Pos * 4) + *(long*)self);
    }

    internal static unsafe void ReleaseCma(Record16_008* self) {
        bgsr((SixteenByteBlock59*)self, (cnv*)self);
    }

    /// <summary>
    /// Stride is 24 bytes, matching the 24-byte step of AdvanceCkq and AdvanceCim. _Pos 2 therefore
    /// lands 48 bytes past the base.
    /// </summary>
    internal static unsafe CSRS.HDF.FMSGroupInfo* FmsGroupInfoAt(cmb* self, ulong _Pos) {
        return (CSRS.HDF.FMSGroupInfo*)((long)(_Pos * 24) + *(long*)self);
    }

    internal static unsafe CSRS.HDF.FMSGroupInfo* FmsGroupInfoBegin(cmb* self) {
        return (CSRS.HDF.FMSGroupInfo*)(*(long*)self);
    }

    /// <summary>
    /// Copies the container's stored base address into result. result then refers to element 0, the
    /// same address FmsGroupInfoBegin returns.
    /// </summary>
    internal static unsafe Block8Slot090* CopyCmbToCkq(cmb* self, Block8Slot090* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe void ClearCmb(cmb* self) {
        bggv(self);
    }

    /// <summary>
    /// Stride is 32 bytes per FMSLDCSData, so _Pos 4 lands 128 bytes past the base.
    /// </summary>
    internal static unsafe CSRS.HDF.FMSLDCSData* FmsLdcsDataAt(cmd* self, ulong _Pos) {
        return (CSRS.HDF.FMSLDCSData*)((long)(_Pos * 32) + *(long*)self);
    }

    internal static unsafe CSRS.HDF.FMSLDCSData* FmsLdcsDataBegin(cmd* self) {
        return (CSRS.HDF.FMSLDCSData*)(*(long*)self);
    }

    internal static unsafe void ClearCmd(cmd* self) {
        bggx(self);
    }

    /// <summary>
    /// Stride is 8 because elements are pointers. The return value is the address of the slot, so
    /// one more dereference yields the PlateAttr.
    /// </summary>
    internal static unsafe CSRS.HDF.PlateAttr** PlateAttrAt(mk* self, ulong _Pos) {
        return (CSRS.HDF.PlateAttr**)((long)(_Pos * 8) + *(long*)self);
    }

    internal static unsafe void ClearMk(mk* self) {
        bgha(self);
    }

    internal static unsafe CSRS.HDF.StiffAttr** StiffAttrBegin(ml* self) {
        return (CSRS.HDF.StiffAttr**)(*(long*)self);
    }

    internal static unsafe void ClearMl(ml* self) {
        bghd(self);
    }

    internal static unsafe void ReleaseCml(Record16_001* self) {
        bgsy((SixteenByteBlock52*)self, (coq*)self);
    }

    internal static unsafe int* IntBegin(MiPtr* self) {
        return (int*)(*(long*)self);
    }

    internal static unsafe Block8Slot092* CopyMiToCik(MiPtr* self, Block8Slot092* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// Stride is 48 bytes, matching AdvanceCkp and AdvanceCin, so _Pos 2 lands 96 bytes past the
    /// base.
    /// </summary>
    internal static unsafe CSRS.HDF.FMSGroupResult* FmsGroupResultAt(ckr* self, ulong _Pos) {
        return (CSRS.HDF.FMSGroupResult*)((long)(_Pos * 48) + *(long*)self);
    }

    internal static unsafe CSRS.HDF.FMSGroupResult* FmsGroupResultBegin(ckr* self) {
        return (CSRS.HDF.FMSGroupResult*)(*(long*)self);
    }

    /// <summary>
    /// Copies the stored base into result, giving a value that refers to element 0, like
    /// FmsGroupResultBegin.
    /// </summary>
    internal static unsafe Block8Slot091* CopyCkrToCkp(ckr* self, Block8Slot091* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe void ClearCkr(ckr* self) {
        bghk(self);
    }

    internal static unsafe CSRS.HDF.FMSElementData* FmsElementDataBegin(OptionalSlot* self) {
        return (CSRS.HDF.FMSElementData*)(*(long*)self);
    }

    internal static unsafe void ClearUq(OptionalSlot* self) {
        bghn(self);
    }

    internal static unsafe CSRS.DataModel.Node** NodeBegin(ur* self) {
        return (CSRS.DataModel.Node**)(*(long*)self);
    }

    internal static unsafe uint* UintBegin(CharCell* self) {
        return (uint*)(*(long*)self);
    }

    internal static unsafe void ClearUs(CharCell* self) {
        aucg(self);
    }

    /// <summary>
    /// Stride is 8 because each entry is an IElement address. _Pos 5 lands 40 bytes past the base.
    /// </summary>
    internal static unsafe CSRS.DataModel.IElement** ElementAt(mn* self, ulong _Pos) {
        return (CSRS.DataModel.IElement**)((long)(_Pos * 8) + *(long*)self);
    }

    internal static unsafe CSRS.DataModel.IElement** ElementBegin(mn* self) {
        return (CSRS.DataModel.IElement**)(*(long*)self);
    }

    internal static unsafe void ClearCmo(cmo* self) {
        bghp(self);
    }

    /// <summary>
    /// Forwards to DestroyCmp, which cleans up and also releases the 32-byte block.
    /// </summary>
    internal static unsafe void ClearCmp(cmp* self) {
        DestroyCmp(self);
    }

    /// <summary>
    /// Stores only the node address. The owner argument is never read, and every Init*FromNode
    /// method below follows this same pattern.
    /// </summary>
    internal static unsafe Record8Bytes70* InitCkyFromNode(Record8Bytes70* self, cmq* node, SixteenByteBlock53* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe Record8Bytes92* InitCllFromNode(Record8Bytes92* self, api* node, SixteenByteBlock92* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe Record8Bytes105* InitClfFromNode(Record8Bytes105* self, cms* node, Block16Long020* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe EightByteBlock14* InitCltFromNode(EightByteBlock14* self, asr* node, Block16Long008* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe EightByteBlock16* InitClvFromNode(EightByteBlock16* self, cmu* node, Block16Long053* owner) {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Stores the element address directly, so the slot can later be moved with AdvanceCkq in
    /// 24-byte steps.
    /// </summary>
    internal static unsafe Block8Slot090* InitCkqFromGroupInfo(Block8Slot090* self, CSRS.HDF.FMSGroupInfo* node, _Container_base0* owner) {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Stores the int address unchanged. The owner argument is not read.
    /// </summary>
    internal static unsafe Block8Slot092* InitCikFromInt(Block8Slot092* self, int* node, _Container_base0* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe Block8Slot091* InitCkpFromGroupResult(Block8Slot091* self, CSRS.HDF.FMSGroupResult* node, _Container_base0* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe NativeBlock8_02* InitCkvFromNode(NativeBlock8_02* self, cmq* node, SixteenByteBlock53* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe NativeBlock8_25* InitCmwFromNode(NativeBlock8_25* self, api* node, SixteenByteBlock92* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe NativeBlock8_38* InitClhFromNode(NativeBlock8_38* self, cms* node, Block16Long020* owner) {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Returns the argument unchanged, like the other Identity helpers in this group.
    /// </summary>
    internal static unsafe bae* IdentityBae2(bae* _Val) {
        return _Val;
    }

    internal static unsafe clj* IdentityClj(clj* _Val) {
        return _Val;
    }

    internal static unsafe clg* IdentityClg(clg* _Val) {
        return _Val;
    }

    internal static unsafe ckw* IdentityCkw(ckw* _Val) {
        return _Val;
    }

    internal static unsafe ckl* IdentityCkl(ckl* _Val) {
        return _Val;
    }

    internal static unsafe ckc* IdentityCkc(ckc* _Val) {
        return _Val;
    }

    /// <summary>
    /// Uses the same 16-byte offset as CkaEndPointer.
    /// </summary>
    internal static unsafe od* CjzEndPointer(cjz* self) {
        return (od*)(*(long*)self + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameCka(cka* self, cka* _Right) {
        return *(long*)self == *(long*)_Right;
    }

    internal static unsafe ckc* CkbEndPointer(ckb* self) {
        return (ckc*)(*(long*)self + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameCkd(ckd* self, ckd* _Right) {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// bgtr receives the stored address first, and only then is the block passed to delete with
    /// size 24. After delete that address must not be used, so the order cannot be swapped.
    /// </summary>
    internal static unsafe void DestroyCkg(ckg* self) {
        bgtr((cpl*)self, *(long*)self);
        delete((void*)(*(long*)self), 24);
    }

    /// <summary>
    /// Copies the stored address into result, so result refers to the same node self holds.
    /// </summary>
    internal static unsafe cjz* CopyCkgToCjz(ckg* self, cjz* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe ckb* CopyCkiToCkb(cki* self, ckb* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe cnf* IdentityCnf(cnf* self) {
        return self;
    }

    internal static unsafe ckl* CkkEndPointer(ckk* self) {
        return (ckl*)(*(long*)self + 16L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameCkm(ckm* self, ckm* _Right) {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Same two-step teardown as DestroyCkg, but the block is released with a size of 80 bytes.
    /// </summary>
    internal static unsafe void DestroyCko(cko* self) {
        bguc((cpv*)self, *(long*)self);
        delete((void*)(*(long*)self), 80);
    }

    internal static unsafe ckk* CopyCkoToCkk(cko* self, ckk* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    /// <summary>
    /// Moves the stored address by _Off times 48, so _Off 2 from 1000 gives 1096. A negative _Off
    /// moves backward, and the result is not range-checked.
    /// </summary>
    internal static unsafe Block8Slot091* AdvanceCkp(Block8Slot091* self, long _Off) {
        *(long*)self = *(long*)self + _Off * 48L;
        return self;
    }

    /// <summary>
    /// Stores the FMSGroupResult address. The _Pvector argument is not read.
    /// </summary>
    internal static unsafe Block8Slot086* InitCinFromGroupResult(Block8Slot086* self, CSRS.HDF.FMSGroupResult* _Parg, _Container_base0* _Pvector) {
        *(long*)self = (long)_Parg;
        return self;
    }

    /// <summary>
    /// Moves by _Off times 24, so _Off 3 advances 72 bytes. This matches the FmsGroupInfoAt stride.
    /// </summary>
    internal static unsafe Block8Slot090* AdvanceCkq(Block8Slot090* self, long _Off) {
        *(long*)self = *(long*)self + _Off * 24L;
        return self;
    }

    internal static unsafe Block8Slot085* InitCimFromGroupInfo(Block8Slot085* self, CSRS.HDF.FMSGroupInfo* _Parg, _Container_base0* _Pvector) {
        *(long*)self = (long)_Parg;
        return self;
    }

    /// <summary>
    /// Reinterprets the same address as another type, and no bytes change. CksAsCni does the same
    /// for cni.
    /// </summary>
    internal static unsafe Block16Long003* CksAsCnh(Record16_069* self) {
        return (Block16Long003*)self;
    }

    internal static unsafe cni* CksAsCni(Record16_069* self) {
        return (cni*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameCkv(NativeBlock8_02* self, NativeBlock8_02* _Right) {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Offset 28, matching CllEndPointer and CmwEndPointer.
    /// </summary>
    internal static unsafe ckw* CkvEndPointer(NativeBlock8_02* self) {
        return (ckw*)(*(long*)self + 28L);
    }

    internal static unsafe Block8Item07* InitCnjFromNode(Block8Item07* self, cmq* _Pnode, SixteenByteBlock53* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe SixteenByteBlock53* CkxAsCmr(Record16_002* self) {
        return (SixteenByteBlock53*)self;
    }

    internal static unsafe cnk* CkxAsCnk(Record16_002* self) {
        return (cnk*)self;
    }

    /// <summary>
    /// Returns a fixed bound that does not depend on self. MaxCqbCount returns the same value, and
    /// AllocAvgData checks against it.
    /// </summary>
    internal static unsafe ulong MaxCkzCount(ckz* self) {
        return 4611686018427387903L;
    }

    /// <summary>
    /// Offset 32, matching ClhEndPointer.
    /// </summary>
    internal static unsafe clg* ClfEndPointer(Record8Bytes105* self) {
        return (clg*)(*(long*)self + 32L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameClh(NativeBlock8_38* self, NativeBlock8_38* _Right) {
        return *(long*)self == *(long*)_Right;
    }

    internal static unsafe Block8Item44* InitCnlFromNode(Block8Item44* self, cms* _Pnode, Block16Long020* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe void NoOpCli(Block8Slot087* self, Block8Slot087* _Right) {
    }

    internal static unsafe Block8Slot087* InitCliFromInt(Block8Slot087* self, int* _Parg, _Container_base0* _Pvector) {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe clj* CjoEndPointerAlt(cjo* self) {
        return (clj*)(*(long*)self + 16L);
    }

    internal static unsafe bae* CllEndPointerAlt(Record8Bytes92* self) {
        return (bae*)(*(long*)self + 28L);
    }

    internal static unsafe Block8Item30* InitCnmFromNode(Block8Item30* self, api* _Pnode, SixteenByteBlock92* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe SixteenByteBlock108* ClmAsCnn(Record16_058* self) {
        return (SixteenByteBlock108*)self;
    }

    internal static unsafe cno* ClmAsCno(Record16_058* self) {
        return (cno*)self;
    }

    internal static unsafe Block16Long020* ClnAsCmt(Record16_086* self) {
        return (Block16Long020*)self;
    }

    internal static unsafe cnp* ClnAsCnp(Record16_086* self) {
        return (cnp*)self;
    }

    internal static unsafe cnp* ClnAsCnpAlt(Record16_086* self) {
        return (cnp*)self;
    }

    internal static unsafe cnp* AssignCnp(cnp* self, cnp* _Al) {
        return self;
    }

    internal static unsafe float* FloatBegin(cil* self) {
        return (float*)(*(long*)self);
    }

    /// <summary>
    /// Returns the same bound that AllocCjmArray checks before sizing a 40-byte-per-element block.
    /// </summary>
    internal static unsafe ulong MaxClrCount(SizedNativeBlock36* self) {
        return 461168601842738790L;
    }

    internal static unsafe cns* ClsAsCns(cls* self) {
        return (cns*)self;
    }

    internal static unsafe bhz* CluEndPointer(Block8Item36* self) {
        return (bhz*)(*(long*)self + 32L);
    }

    internal static unsafe Block8Item36* InitCluFromNode(Block8Item36* self, asr* _Pnode, Block16Long008* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe Block16Long008* QdAsZb(Record16_074* self) {
        return (Block16Long008*)self;
    }

    internal static unsafe Block16Long008* QdAsZbAlt(Record16_074* self) {
        return (Block16Long008*)self;
    }

    internal static unsafe zd* QdAsZd(Record16_074* self) {
        return (zd*)self;
    }

    internal static unsafe clw* ClxEndPointer(EightByteBlock11* self) {
        return (clw*)(*(long*)self + 32L);
    }

    internal static unsafe EightByteBlock11* InitClxFromNode(EightByteBlock11* self, cmu* _Pnode, Block16Long053* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe Block16Long053* CyAsCmv(Record16_119* self) {
        return (Block16Long053*)self;
    }

    internal static unsafe cnt* CyAsCnt(Record16_119* self) {
        return (cnt*)self;
    }

    internal static unsafe SixteenByteBlock59* CmaAsCnu(Record16_008* self) {
        return (SixteenByteBlock59*)self;
    }

    internal static unsafe cnv* CmaAsCnv(Record16_008* self) {
        return (cnv*)self;
    }

    internal static unsafe cnx* CmbAsCnx(cmb* self) {
        return (cnx*)self;
    }

    internal static unsafe void NoOpCmbGroupInfo(cmb* self, CSRS.HDF.FMSGroupInfo* first, CSRS.HDF.FMSGroupInfo* last) {
    }

    internal static unsafe cob* CmdAsCob(cmd* self) {
        return (cob*)self;
    }

    internal static unsafe zr* MkAsZr(mk* self) {
        return (zr*)self;
    }

    internal static unsafe zq* MlAsZq(ml* self) {
        return (zq*)self;
    }

    internal static unsafe cne* IdentityCne(cne* self) {
        return self;
    }

    internal static unsafe SixteenByteBlock52* CmlAsCop(Record16_001* self) {
        return (SixteenByteBlock52*)self;
    }

    internal static unsafe coq* CmlAsCoq(Record16_001* self) {
        return (coq*)self;
    }

    internal static unsafe cng* IdentityCng(cng* self) {
        return self;
    }

    internal static unsafe cou* CkrAsCou(ckr* self) {
        return (cou*)self;
    }

    internal static unsafe cou* CkrAsCouAlt(ckr* self) {
        return (cou*)self;
    }

    internal static unsafe void NoOpCkrGroupResult(ckr* self, CSRS.HDF.FMSGroupResult* first, CSRS.HDF.FMSGroupResult* last) {
    }

    internal static unsafe cou* AssignCou(cou* self, cou* _Al) {
        return self;
    }

    internal static unsafe MutexSlot* UqAsAnw(OptionalSlot* self) {
        return (MutexSlot*)self;
    }

    internal static unsafe MutexSlot* AssignAnw(MutexSlot* self, MutexSlot* _Al) {
        return self;
    }

    internal static unsafe void DestroyCmp(cmp* self) {
        bgvw((cri*)self, *(long*)self);
        delete((void*)(*(long*)self), 32);
    }

    internal static unsafe cjo* CopyCmpToCjo(cmp* self, cjo* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe cox* IdentityCox(cox* self) {
        return self;
    }

    /// <summary>
    /// Writes 0f into only the first 4 bytes of self and returns self.
    /// </summary>
    internal static unsafe Block4Int073* ZeroCnd(Block4Int073* self) {
        *(float*)self = 0f;
        return self;
    }

    /// <summary>
    /// Sentinel that ReadIndexOrZero recognises and maps to 0.
    /// </summary>
    internal static int NoneIndex() {
        return -1;
    }

    /// <summary>
    /// Returns the stored int unless it equals the NoneIndex sentinel. For example, -1 becomes 0,
    /// while 5 and -2 pass through unchanged.
    /// </summary>
    internal static unsafe int ReadIndexOrZero(int* _Meta) {
        int value = *_Meta;
        int result;

        if (value == -1) {
            result = 0;
        } else {
            result = value;
        }

        return result;
    }

    /// <summary>
    /// Compares the pointed-to int values, not the addresses, unlike the AreSame* helpers above.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreSameInt(int* _Left, int* _Right) {
        return *_Left == *_Right;
    }

    /// <summary>
    /// Casting through byte makes the result range 0 to 255, so a char of -1 gives 255 instead of
    /// -1.
    /// </summary>
    internal static unsafe int CharToInt(sbyte* _Ch) {
        return (byte)(*_Ch);
    }

    internal static unsafe cjz* InitCjzFromNode(cjz* self, coy* node, coz* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe ckb* InitCkbFromNode(ckb* self, cpa* node, cpb* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe ckk* InitCkkFromNode(ckk* self, cpc* node, cpd* owner) {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// SpecialName marks this as an operator method. It returns self and copies nothing from other,
    /// and the two operator methods below behave the same way.
    /// </summary>
    [SpecialName]
    internal static unsafe cnp* AssignCnpOperator(cnp* self, cnp* other) {
        return self;
    }

    [SpecialName]
    internal static unsafe cou* AssignCouOperator(cou* self, cou* other) {
        return self;
    }

    [SpecialName]
    internal static unsafe MutexSlot* AssignAnwOperator(MutexSlot* self, MutexSlot* other) {
        return self;
    }

    internal static unsafe cjo* InitCjoFromNode(cjo* self, cpe* node, cpf* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe cka* InitCkaFromNode(cka* self, coy* node, coz* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe ckd* InitCkdFromNode(ckd* self, cpa* node, cpb* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe ckm* InitCkmFromNode(ckm* self, cpc* node, cpd* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe cjp* InitCjpFromNode(cjp* self, cpe* node, cpf* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe od* CkaEndPointer(cka* self) {
        return (od*)(*(long*)self + 16L);
    }

    internal static unsafe cpg* InitCpgFromNode(cpg* self, coy* _Pnode, coz* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe ckc* CkdEndPointer(ckd* self) {
        return (ckc*)(*(long*)self + 16L);
    }

    internal static unsafe cph* InitCphFromNode(cph* self, cpa* _Pnode, cpb* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe cpi* CkeAsCpi(cke* self) {
        return (cpi*)self;
    }

    internal static unsafe cpk* CpjAsCpk(NativeBlock24_522* self) {
        return (cpk*)self;
    }

    internal static unsafe float* FloatPtrOf(cjy* self) {
        return (float*)self;
    }

    internal static unsafe cpl* CkgAsCpl(ckg* self) {
        return (cpl*)self;
    }

    internal static unsafe cio* CopyCkgToCio(ckg* self, cio* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe cpo* CpnAsCpo(NativeBlock24_49* self) {
        return (cpo*)self;
    }

    internal static unsafe float* FloatPtrOfAlt(cjx* self) {
        return (float*)self;
    }

    internal static unsafe cpp* CkiAsCpp(cki* self) {
        return (cpp*)self;
    }

    internal static unsafe cip* CopyCkiToCip(cki* self, cip* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe cpr* CkjAsCpr(ckj* self) {
        return (cpr*)self;
    }

    internal static unsafe ckl* CkmEndPointer(ckm* self) {
        return (ckl*)(*(long*)self + 16L);
    }

    internal static unsafe cps* InitCpsFromNode(cps* self, cpc* _Pnode, cpd* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe cpu* CptAsCpu(NativeBlock24_47* self) {
        return (cpu*)self;
    }

    internal static unsafe float* FloatPtrOfBeta(cju* self) {
        return (float*)self;
    }

    internal static unsafe cpv* CkoAsCpv(cko* self) {
        return (cpv*)self;
    }

    internal static unsafe ciq* CopyCkoToCiq(cko* self, ciq* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe Block8Slot086* AdvanceCin(Block8Slot086* self, long _Off) {
        *(long*)self = *(long*)self + _Off * 48L;
        return self;
    }

    internal static unsafe Block8Slot085* AdvanceCim(Block8Slot085* self, long _Off) {
        *(long*)self = *(long*)self + _Off * 24L;
        return self;
    }

    internal static unsafe cni* CpxAsCni(Block16Record045* self) {
        return (cni*)self;
    }

    /// <summary>
    /// Replaces the first 8 bytes with the value bgwo returns for the same address viewed as cni.
    /// The previous contents are not read first.
    /// </summary>
    internal static unsafe void ResetCks(Record16_069* self) {
        *(long*)self = (long)bgwo((cni*)self);
    }

    internal static unsafe cpy* CktAsCpy(ckt* self) {
        return (cpy*)self;
    }

    internal static unsafe cpz* CkuAsCpz(cku* self) {
        return (cpz*)self;
    }

    internal static unsafe cnk* CqaAsCnk(NativeBlock16_111* self) {
        return (cnk*)self;
    }

    internal static unsafe void ResetCkx(Record16_002* self) {
        *(long*)self = (long)bgwp((cnk*)self);
    }

    internal static unsafe cqb* CkzAsCqb(ckz* self) {
        return (cqb*)self;
    }

    internal static unsafe cqb* CkzAsCqbAlt(ckz* self) {
        return (cqb*)self;
    }

    internal static unsafe ulong MaxCqbCount(cqb* self) {
        return 4611686018427387903L;
    }

    /// <summary>
    /// Sizes a block of 4 bytes per element. Above the limit, asrr is called before any size is
    /// computed.
    /// </summary>
    internal static unsafe CSRS.DAC.AvgData* AllocAvgData(cqb* self, ulong _Count) {
        // The limit matches MaxCqbCount, and multiplying it by 4 still fits in 64 bits.
        if (_Count > 4611686018427387903L) {
            asrr();
        }

        // For example, 1000 elements need 4000 bytes.
        ulong byteCount = _Count * 4;
        
        void* memory;

        // Requests of 4096 bytes or more go to axnr. So 1024 elements, or 4096 bytes, take this
        // path, while 1023 elements, or 4092 bytes, go to @new.
        if (byteCount >= 4096) {
            memory = axnr(byteCount);
        } else if (byteCount != 0) {
            memory = @new(byteCount);
        } else {
            // A zero count allocates nothing and returns null, so callers must accept a null block
            // for an empty request.
            memory = null;
        }

        return (CSRS.DAC.AvgData*)memory;
    }

    internal static unsafe cqd* ClaAsCqd(cla* self) {
        return (cqd*)self;
    }

    internal static unsafe cqe* ClbAsCqe(clb* self) {
        return (cqe*)self;
    }

    internal static unsafe cqf* ClcAsCqf(clc* self) {
        return (cqf*)self;
    }

    internal static unsafe cqg* CldAsCqg(SizedNativeBlock34* self) {
        return (cqg*)self;
    }

    internal static unsafe clg* ClhEndPointer(NativeBlock8_38* self) {
        return (clg*)(*(long*)self + 32L);
    }

    internal static unsafe clj* CjpEndPointer(cjp* self) {
        return (clj*)(*(long*)self + 16L);
    }

    internal static unsafe clk* InitClkFromNode(clk* self, cpe* _Pnode, cpf* _Plist) {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe bae* CmwEndPointer(NativeBlock8_25* self) {
        return (bae*)(*(long*)self + 28L);
    }

    internal static unsafe cno* CqhAsCno(Block16Record034* self) {
        return (cno*)self;
    }

    internal static unsafe void ResetClm(Record16_058* self) {
        *(long*)self = (long)bgwq((cno*)self);
    }

    internal static unsafe cnp* CqiAsCnp(Block16Record062* self) {
        return (cnp*)self;
    }

    internal static unsafe cnp* CqiAsCnpAlt(Block16Record062* self) {
        return (cnp*)self;
    }

    internal static unsafe void ResetCln(Record16_086* self) {
        *(long*)self = (long)bgwr((cnp*)self);
    }

    /// <summary>
    /// Returns result as passed, without writing to it.
    /// </summary>
    internal static unsafe ValueRef* ReturnWl(Record16_086* self, ValueRef* result) {
        return result;
    }

    internal static unsafe cqj* CloAsCqj(SizedNativeBlock06* self) {
        return (cqj*)self;
    }

    internal static unsafe cqk* ClpAsCqk(clp* self) {
        return (cqk*)self;
    }

    internal static unsafe cql* ClqAsCql(SizedNativeBlock48* self) {
        return (cql*)self;
    }

    internal static unsafe cqm* ClrAsCqm(SizedNativeBlock36* self) {
        return (cqm*)self;
    }

    internal static unsafe cqm* ClrAsCqmAlt(SizedNativeBlock36* self) {
        return (cqm*)self;
    }

    internal static unsafe ulong MaxCqmCount(cqm* self) {
        return 461168601842738790L;
    }

    /// <summary>
    /// Same scheme as AllocAvgData, but with 40 bytes per element.
    /// </summary>
    internal static unsafe cjm* AllocCjmArray(cqm* self, ulong _Count) {
        // This bound matches MaxClrCount and MaxCqmCount. The bound times 40 is
        // 18446744073709551600, which stays under 2 to the 64th.
        if (_Count > 461168601842738790L) {
            asrr();
        }

        // For example, 100 elements need 4000 bytes and go to @new, while 103 elements need 4120
        // bytes and go to axnr.
        ulong byteCount = _Count * 40;

        void* memory;

        if (byteCount >= 4096) {
            memory = axnr(byteCount);
        } else if (byteCount != 0) {
            memory = @new(byteCount);
        } else {
            memory = null;
        }

        return (cjm*)memory;
    }

    internal static unsafe cns* CqoAsCns(Block24_33* self) {
        return (cns*)self;
    }

    internal static unsafe zd* AitAsZd(Block16Record050* self) {
        return (zd*)self;
    }

    internal static unsafe void ResetQd(Record16_074* self) {
        *(long*)self = (long)bgwu((zd*)self);
    }

    internal static unsafe cnt* CqpAsCnt(Block16Record095* self) {
        return (cnt*)self;
    }

    internal static unsafe void ResetCly(Record16_119* self) {
        *(long*)self = (long)bgwv((cnt*)self);
    }

    internal static unsafe cnv* CqrAsCnv(NativeBlock16_117* self) {
        return (cnv*)self;
    }

    internal static unsafe void ResetCma(Record16_008* self) {
        *(long*)self = (long)bgww((cnv*)self);
    }

    internal static unsafe cnx* CqsAsCnx(Block24_22* self) {
        return (cnx*)self;
    }

    internal static unsafe cob* CquAsCob(Block24_24* self) {
        return (cob*)self;
    }

    internal static unsafe zr* AjaAsZr(Block24_34* self) {
        return (zr*)self;
    }

    internal static unsafe zq* AizAsZq(Block24_36* self) {
        return (zq*)self;
    }

    internal static unsafe coq* CrcAsCoq(NativeBlock16_110* self) {
        return (coq*)self;
    }

    internal static unsafe cou* CrfAsCou(Block24_23* self) {
        return (cou*)self;
    }

    internal static unsafe cou* CrfAsCouAlt(Block24_23* self) {
        return (cou*)self;
    }

    internal static unsafe MutexSlot* ApoAsAnw(Block24_21* self) {
        return (MutexSlot*)self;
    }

    internal static unsafe MutexSlot* UqAsAnwAlt(OptionalSlot* self) {
        return (MutexSlot*)self;
    }

    internal static unsafe crh* CrgAsCrh(NativeBlock24_48* self) {
        return (crh*)self;
    }

    internal static unsafe float* FloatPtrOfGamma(cja* self) {
        return (float*)self;
    }

    /// <summary>
    /// Reads the first 4 bytes of self as a float. FloatPtrOfGamma returns the address of that same
    /// value.
    /// </summary>
    internal static unsafe float ReadFloat(cja* self) {
        return *(float*)self;
    }

    internal static unsafe cri* CmpAsCri(cmp* self) {
        return (cri*)self;
    }

    internal static unsafe cis* CopyCmpToCis(cmp* self, cis* result) {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe cio* InitCioFromNode(cio* self, coy* node, coz* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe cip* InitCipFromNode(cip* self, cpa* node, cpb* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe ciq* InitCiqFromNode(ciq* self, cpc* node, cpd* owner) {
        *(long*)self = (long)node;
        return self;
    }

    internal static unsafe cis* InitCisFromNode(cis* self, cpe* node, cpf* owner) {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// bgpn runs only when the guard holds a nonzero address, so a guard left at zero does nothing
    /// on release.
    /// </summary>
    internal static unsafe void ClearGuardRelease2(cja._Clear_guard* self) {
        ulong target = (ulong)(*(long*)self);

        if (target != 0) {
            bgpn(target);
        }
    }

    /// <summary>
    /// Stores the target address that ClearGuardRelease2 later hands to bgpn.
    /// </summary>
    internal static unsafe cja._Clear_guard* InitClearGuard(cja._Clear_guard* self, cja* _Target_) {
        *(long*)self = (long)_Target_;
        return self;
    }

    /// <summary>
    /// Offset 16, the same as the cjo and cjp end helpers.
    /// </summary>
    internal static unsafe clj* CisEndPointer(cis* self) {
        return (clj*)(*(long*)self + 16L);
    }

    internal static unsafe cpi* CrkAsCpi(Block24_35* self) {
        return (cpi*)self;
    }
}
