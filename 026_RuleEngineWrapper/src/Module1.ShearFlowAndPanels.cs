/*
 * Pointer and layout helpers for the rule engine's native memory. Many methods return their
 * pointer argument unchanged or cast it to another layout type, so callers get a differently typed
 * view of the same address. Exchange helpers read the pointer stored in a slot, overwrite the slot
 * with a new pointer and return the old one. Allocate helpers check a per-type count limit,
 * multiply the count by a fixed element size, and send requests of 4096 bytes or more to axnr and
 * smaller non-zero ones to @new. Destroy helpers run a cleanup routine and free the object with
 * its fixed size only when bit 0 of flags is set.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

internal partial class Module1
{
    /// <summary>
    /// Returns the argument unchanged, giving the caller the same address typed as fss.
    /// </summary>
    internal static unsafe NativeLayouts.fss* ReturnFssPointer(
      NativeLayouts.fss* _Arg)
    {
      return _Arg;
    }

    internal static unsafe CSRS.HDF.FrameLineData** ReturnFrameLinePointerPointer(
      CSRS.HDF.FrameLineData** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Empty body: nothing is released and the pointed-to block is left as it was.
    /// </summary>
    internal static unsafe void ReleaseFtuPointer(NativeLayouts.Block24Slot001* self)
    {
    }

    internal static unsafe NativeLayouts.fqw** ReturnFqwPointerPointer(NativeLayouts.fqw** _Val) => _Val;

    internal static unsafe NativeLayouts.fny** ReturnFnyPointerPointer(NativeLayouts.fny** _Arg)
    {
      return _Arg;
    }

    internal static unsafe NativeLayouts.fnz** ReturnFnzPointerPointer(NativeLayouts.fnz** _Arg)
    {
      return _Arg;
    }

    internal static unsafe CSRS.DAC.HGL_line** ReturnHglLinePointerPointer(
      CSRS.DAC.HGL_line** _Arg)
    {
      return _Arg;
    }

    internal static unsafe CSRS.DAC.HGL_line* ReturnHglLinePointer(CSRS.DAC.HGL_line* _Ptr)
    {
      return _Ptr;
    }

    internal static unsafe NativeLayouts.fox* ReturnFoxPointer(NativeLayouts.fox* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Reads the pointer stored at _Val, overwrites that slot with the value held at _New_val, and
    /// returns the old pointer. These are plain loads and stores, not an interlocked exchange, so
    /// concurrent callers of the same slot need their own coordination.
    /// </summary>
    internal static unsafe CSRS.DAC.GridSf* ExchangeGridSfPointer(
      CSRS.DAC.GridSf** _Val,
      void** _New_val)
    {
      // The old value is copied out before the store below, which would otherwise overwrite it. If
      // _Val and _New_val name the same slot, the slot keeps its value and that value is returned.
      CSRS.DAC.GridSf* gridSfPtr = (CSRS.DAC.GridSf*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return (CSRS.DAC.GridSf*) gridSfPtr;
    }

    internal static unsafe NativeLayouts.foz* ReturnFozPointer(NativeLayouts.foz* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Same read-then-overwrite exchange as ExchangeGridSfPointer, applied to an AxialForce slot.
    /// </summary>
    internal static unsafe CSRS.DAC.AxialForce* ExchangeAxialForcePointer(
      CSRS.DAC.AxialForce** _Val,
      void** _New_val)
    {
      CSRS.DAC.AxialForce* axialForcePtr = (CSRS.DAC.AxialForce*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return (CSRS.DAC.AxialForce*) axialForcePtr;
    }

    internal static unsafe NativeLayouts.fpf* ReturnFpfPointer(NativeLayouts.fpf* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Exchange for an fny slot: returns the previous pointer after writing the new one.
    /// </summary>
    internal static unsafe NativeLayouts.fny* ExchangeFnyPointer(NativeLayouts.fny** _Val, void** _New_val)
    {
      NativeLayouts.fny* fnyPtr = (NativeLayouts.fny*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return fnyPtr;
    }

    internal static unsafe NativeLayouts.fpg* ReturnFpgPointer(NativeLayouts.fpg* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Exchange for an fnz slot, with the same order of read before write.
    /// </summary>
    internal static unsafe NativeLayouts.fnz* ExchangeFnzPointer(NativeLayouts.fnz** _Val, void** _New_val)
    {
      NativeLayouts.fnz* fnzPtr = (NativeLayouts.fnz*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return fnzPtr;
    }

    internal static unsafe NativeLayouts.fpn* ReturnFpnPointer(NativeLayouts.fpn* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Exchange for an HGL_line slot; the caller owns the returned old pointer.
    /// </summary>
    internal static unsafe CSRS.DAC.HGL_line* ExchangeHglLinePointer(
      CSRS.DAC.HGL_line** _Val,
      void** _New_val)
    {
      CSRS.DAC.HGL_line* hglLinePtr = (CSRS.DAC.HGL_line*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return (CSRS.DAC.HGL_line*) hglLinePtr;
    }

    internal static unsafe CSRS.DataModel.Node** ReturnNodePointerPointer(CSRS.DataModel.Node** _Arg)
    {
      return _Arg;
    }

    internal static unsafe CSRS.DataModel.Point3D* ReturnPoint3DPointer(CSRS.DataModel.Point3D* _Arg)
    {
      return _Arg;
    }

    internal static unsafe NativeLayouts.fny* ReturnFnyPointer(NativeLayouts.fny* _Arg) => _Arg;

    /// <summary>
    /// The allocator argument is not read. The range from _Ptr to last goes to bvda as given.
    /// </summary>
    internal static unsafe void CopyFnyRange(NativeLayouts.fpf* allocator, NativeLayouts.fny* _Ptr, NativeLayouts.fny* last)
    {
      Module1.bvda(_Ptr, last);
    }

    internal static unsafe NativeLayouts.fnz* ReturnFnzPointer(NativeLayouts.fnz* _Arg) => _Arg;

    /// <summary>
    /// Works like CopyFnyRange for fnz elements: the allocator is ignored and the range goes to
    /// bvdf.
    /// </summary>
    internal static unsafe void CopyFnzRange(NativeLayouts.fpg* allocator, NativeLayouts.fnz* _Ptr, NativeLayouts.fnz* last)
    {
      Module1.bvdf(_Ptr, last);
    }

    internal static unsafe CSRS.DAC.HGL_line* AsHglLinePointer(CSRS.DAC.HGL_line* _Arg) => _Arg;

    internal static unsafe CSRS.DAC.GridSf** ReturnGridSfPointerPointer(CSRS.DAC.GridSf** _Arg) => _Arg;

    internal static unsafe CSRS.DAC.AxialForce** ReturnAxialForcePointerPointer(
      CSRS.DAC.AxialForce** _Arg)
    {
      return _Arg;
    }

    internal static unsafe NativeLayouts.fny** ReturnFnyPointerPointerAlt(NativeLayouts.fny** _Arg) => _Arg;

    internal static unsafe NativeLayouts.fnz** ReturnFnzPointerPointerAlt(NativeLayouts.fnz** _Arg) => _Arg;

    internal static unsafe CSRS.DAC.HGL_line** ReturnHglLinePointerPointerAlt(CSRS.DAC.HGL_line** _Arg) => _Arg;

    /// <summary>
    /// Placement form: returns _Where as given, without allocating and without reading size or tag.
    /// The overloads below differ only in the tag type.
    /// </summary>
    internal static unsafe void* PlacementNew(
      ulong size,
      void* _Where,
      ak.__clr_placement_new_t tag)
    {
      return _Where;
    }

    /// <summary>
    /// Cleanup runs first through bwkg. The storage is then freed only when the caller asks for it,
    /// and the same pointer is returned in both cases.
    /// </summary>
    internal static unsafe void* DestroyLMNodalForcesMapping(TORNENO.RuleEngine.LMNodeForce.LMNodalForcesMapping* self, uint flags)
    {
      Module1.bwkg(self);
      // Bit 0 of flags decides whether memory is freed. With flags 1, bwkg runs and then 352 bytes
      // are passed to delete. With flags 0, only bwkg runs and the storage stays with the caller.
      if (((int) flags & 1) != 0)
        Module1.delete((void*) self, 352UL);
      return (void*) self;
    }

    /// <summary>
    /// Passes the same address to bwlk twice, once viewed as SixteenByteBlock54 and once as ftj.
    /// </summary>
    internal static unsafe void DestroyFns(NativeLayouts.NativeLayout12* self)
    {
      Module1.bwlk((NativeLayouts.SixteenByteBlock54*) self, (NativeLayouts.ftj*) self);
    }

    /// <summary>
    /// Passes one address to bwlj as both SixteenByteBlock114 and fuk.
    /// </summary>
    internal static unsafe void DestroyFuh(NativeLayouts.NativeLayout69* self)
    {
      Module1.bwlj((NativeLayouts.SixteenByteBlock114*) self, (NativeLayouts.fuk*) self);
    }

    /// <summary>
    /// Forwards the block and value to bwlg. No copy is made here.
    /// </summary>
    internal static unsafe void AssignFufValue(NativeLayouts.SizedNativeBlock33* self, NativeLayouts.dyb* _Val)
    {
      Module1.bwlg(self, _Val);
    }

    /// <summary>
    /// Delegates clearing of the block to bwkr.
    /// </summary>
    internal static unsafe void ClearFuf(NativeLayouts.SizedNativeBlock33* self) => Module1.bwkr(self);

    /// <summary>
    /// Same two-view call to bwlj as DestroyFuh, for a Record16_064.
    /// </summary>
    internal static unsafe void DestroyFui(NativeLayouts.Record16_064* self)
    {
      Module1.bwlj((NativeLayouts.SixteenByteBlock114*) self, (NativeLayouts.fuk*) self);
    }

    /// <summary>
    /// Same two-view call to bwlk as DestroyFns, for a Record16_003.
    /// </summary>
    internal static unsafe void DestroyFqu(NativeLayouts.Record16_003* self)
    {
      Module1.bwlk((NativeLayouts.SixteenByteBlock54*) self, (NativeLayouts.ftj*) self);
    }

    /// <summary>
    /// Reinterprets the record as its SixteenByteBlock114 view. The address does not change.
    /// </summary>
    internal static unsafe NativeLayouts.SixteenByteBlock114* FuiAsFuj(NativeLayouts.Record16_064* self) => (NativeLayouts.SixteenByteBlock114*) self;

    internal static unsafe NativeLayouts.SixteenByteBlock114* FuiAsFujAlt(NativeLayouts.Record16_064* self) => (NativeLayouts.SixteenByteBlock114*) self;

    internal static unsafe NativeLayouts.fuk* FuiAsFuk(NativeLayouts.Record16_064* self) => (NativeLayouts.fuk*) self;

    internal static unsafe NativeLayouts.ful* FufAsFul(NativeLayouts.SizedNativeBlock33* self) => (NativeLayouts.ful*) self;

    internal static unsafe NativeLayouts.fuk* FumAsFuk(NativeLayouts.Block16Record040* self) => (NativeLayouts.fuk*) self;

    /// <summary>
    /// Overwrites the record's first 8 bytes with the value bwlr returns for the same record viewed
    /// as fuk. bwlr is called before the store, so it still sees the old contents.
    /// </summary>
    internal static unsafe void StoreFuiLong(NativeLayouts.Record16_064* self)
    {
      *(long*) self = (long) Module1.bwlr((NativeLayouts.fuk*) self);
    }

    /// <summary>
    /// Same pattern as StoreFuiLong: bnje reads the record as ear, and its result replaces the
    /// first 8 bytes.
    /// </summary>
    internal static unsafe void StoreEamLong(NativeLayouts.Record16_005* self)
    {
      *(long*) self = (long) Module1.bnje((NativeLayouts.ear*) self);
    }

    /// <summary>
    /// Same pattern again: bwls computes the new leading 8-byte value from the ftj view.
    /// </summary>
    internal static unsafe void StoreFquLong(NativeLayouts.Record16_003* self)
    {
      *(long*) self = (long) Module1.bwls((NativeLayouts.ftj*) self);
    }

    internal static unsafe NativeLayouts.ful* FunAsFul(NativeLayouts.NativeBlock2402* self) => (NativeLayouts.ful*) self;

    internal static unsafe NativeLayouts.dyb* ReturnDybPointer(NativeLayouts.dyb* _Arg) => _Arg;

    /// <summary>
    /// Empty body: the range and allocator are accepted and nothing is released.
    /// </summary>
    internal static unsafe void ReleaseDybRange(NativeLayouts.dyb* _First, NativeLayouts.dyb* _Last, NativeLayouts.ful* _Al)
    {
    }

    internal static unsafe NativeLayouts.SixteenByteBlock114* ReturnFujPointer(NativeLayouts.SixteenByteBlock114* _Val) => _Val;

    internal static unsafe NativeLayouts.SixteenByteBlock114* ReturnFujPointerAlt(NativeLayouts.SixteenByteBlock114* _Val) => _Val;

    internal static unsafe void DestroyFur(NativeLayouts.fur* self) => Module1.bwmb((NativeLayouts.StdRecord16_110*) self);

    internal static unsafe NativeLayouts.ful* ReturnFulPointer(NativeLayouts.ful* self) => self;

    /// <summary>
    /// Allocates room for _Count 40-byte fuq elements and returns the raw block, or null when
    /// _Count is 0. The allocator argument is not read.
    /// </summary>
    internal static unsafe NativeLayouts.fuq* AllocateFuqNodes(NativeLayouts.fuk* self, ulong _Count)
    {
      // 461168601842738790 is the largest count whose product with 40 fits in 64 bits
      // (461168601842738790 × 40 = 18446744073709551600), so the check runs before the
      // multiplication. Larger counts go to asrr.
      if (_Count > 461168601842738790UL)
        Module1.asrr();
      ulong n = _Count * 40UL;
      void* ptr;
      // Example: 100 elements need 4000 bytes and use @new, while 103 elements need 4120 bytes and
      // use axnr.
      if (n >= 4096UL)
        ptr = Module1.axnr(n);
      else
        ptr = n != 0UL ? Module1.@new(n) : (void*) null;
      return (NativeLayouts.fuq*) ptr;
    }

    internal static unsafe void DestroyFuu(NativeLayouts.Block16Item262* self) => Module1.bwmb((NativeLayouts.StdRecord16_110*) self);

    /// <summary>
    /// Same limit that AllocateFuqNodes checks. The record argument is not read.
    /// </summary>
    internal static unsafe ulong MaxSizeFui(NativeLayouts.Record16_064* self) => 461168601842738790;

    internal static unsafe NativeLayouts.fuk* FuiAsFukAlt(NativeLayouts.Record16_064* self) => (NativeLayouts.fuk*) self;

    /// <summary>
    /// Same count limit, exposed through the fuk view.
    /// </summary>
    internal static unsafe ulong MaxSizeFuk(NativeLayouts.fuk* allocator) => 461168601842738790;

    internal static unsafe NativeLayouts.fuk* FumAsFukAlt(NativeLayouts.Block16Record040* self) => (NativeLayouts.fuk*) self;

    /// <summary>
    /// Frees 40 bytes, the element size AllocateFuqNodes uses. _Al is not read.
    /// </summary>
    internal static unsafe void FreeFuqNode(NativeLayouts.fuk* _Al, NativeLayouts.fuq* _Ptr)
    {
      Module1.delete((void*) _Ptr, 40UL);
    }

    /// <summary>
    /// Frees 48 bytes for an fqw element. _Al is not read.
    /// </summary>
    internal static unsafe void FreeFqwNode(NativeLayouts.ftj* _Al, NativeLayouts.fqw* _Ptr)
    {
      Module1.delete((void*) _Ptr, 48UL);
    }

    /// <summary>
    /// Copies the pointer value stored at source into _Obj. source is left as it was.
    /// </summary>
    internal static unsafe void AssignFuqPointer(NativeLayouts.fuq** _Obj, NativeLayouts.fuq** source)
    {
      *(long*) _Obj = (long) *source;
    }

    internal static unsafe void AssignFqwPointer(NativeLayouts.fqw** _Obj, NativeLayouts.fqw** source)
    {
      *(long*) _Obj = (long) *source;
    }

    /// <summary>
    /// Empty body: the slot keeps whatever pointer it held.
    /// </summary>
    internal static unsafe void ResetFuqPointer(NativeLayouts.fuq** _Obj)
    {
    }

    internal static unsafe NativeLayouts.fux* ReturnFuxPointer(NativeLayouts.fux* _Val) => _Val;

    internal static unsafe void NoOpFuxRelease(NativeLayouts.fuk* allocator, NativeLayouts.fux* _Ptr)
    {
    }

    /// <summary>
    /// Exchange for an fuq slot: the old pointer is read first and returned after the new value is
    /// written.
    /// </summary>
    internal static unsafe NativeLayouts.fuq* ExchangeFuqPointer(NativeLayouts.fuq** _Val, void** _New_val)
    {
      NativeLayouts.fuq* fuqPtr = (NativeLayouts.fuq*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return fuqPtr;
    }

    internal static unsafe void NoOpDybRange(NativeLayouts.SizedNativeBlock33* self, NativeLayouts.dyb* first, NativeLayouts.dyb* last)
    {
    }

    /// <summary>
    /// Same limit that AllocateDybArray checks for 16-byte dyb elements.
    /// </summary>
    internal static unsafe ulong MaxSizeFufDyb(NativeLayouts.SizedNativeBlock33* self) => 1152921504606846975;

    /// <summary>
    /// Allocates _Count 16-byte dyb elements using the same size rule as AllocateFuqNodes.
    /// </summary>
    internal static unsafe NativeLayouts.dyb* AllocateDybArray(NativeLayouts.ful* self, ulong _Count)
    {
      // 1152921504606846975 × 16 = 18446744073709551600, which still fits in 64 bits. A higher
      // count goes to asrr before the multiplication.
      if (_Count > 1152921504606846975UL)
        Module1.asrr();
      ulong n = _Count * 16UL;
      void* ptr;
      // Example: 255 elements need 4080 bytes and use @new, while 256 elements reach 4096 bytes
      // and use axnr.
      if (n >= 4096UL)
        ptr = Module1.axnr(n);
      else
        ptr = n != 0UL ? Module1.@new(n) : (void*) null;
      return (NativeLayouts.dyb*) ptr;
    }

    internal static unsafe NativeLayouts.NativeVt* ReturnVtPointer(NativeLayouts.Record16_064* self) => (NativeLayouts.NativeVt*) self;

    internal static unsafe NativeLayouts.fuk* ReturnFukPointer(NativeLayouts.fuk* self) => self;

    internal static unsafe NativeLayouts.ear* ReturnEarPointer(NativeLayouts.ear* self) => self;

    internal static unsafe NativeLayouts.ftj* ReturnFtjPointer(NativeLayouts.ftj* self) => self;

    internal static unsafe NativeLayouts.ful* FufAsFulAlt(NativeLayouts.SizedNativeBlock33* self) => (NativeLayouts.ful*) self;

    internal static unsafe ulong MaxSizeFul(NativeLayouts.ful* allocator) => 1152921504606846975;

    internal static unsafe NativeLayouts.NativeVt* FupAsVt(NativeLayouts.Block16Item072* self) => (NativeLayouts.NativeVt*) self;

    internal static unsafe NativeLayouts.ful* FunAsFulAlt(NativeLayouts.NativeBlock2402* self) => (NativeLayouts.ful*) self;

    internal static unsafe NativeLayouts.dyb* ReturnDybPointerAlt(NativeLayouts.dyb* _Ptr) => _Ptr;

    /// <summary>
    /// Returns the dyb pointer stored at _It, which reads the iterator's current position.
    /// </summary>
    internal static unsafe NativeLayouts.dyb* DereferenceDybIterator(NativeLayouts.dyb** _It) => (NativeLayouts.dyb*) *_It;

    internal static unsafe int* FuxAsIntPointer(NativeLayouts.fux* _Val) => (int*) _Val;

    internal static unsafe NativeLayouts.fuq** ReturnFuqPointerPointer(NativeLayouts.fuq** _Arg) => _Arg;

    internal static unsafe void AssignFuqPointerAlt(NativeLayouts.fuq** _Obj, NativeLayouts.fuq** source)
    {
      *(long*) _Obj = (long) *source;
    }

    internal static unsafe NativeLayouts.fuq** ReturnFuqPointerPointerAlt(NativeLayouts.fuq** _Arg) => _Arg;

    /// <summary>
    /// Same exchange as ExchangeFuqPointer, but the new value is taken from an fuq slot rather than
    /// a void slot.
    /// </summary>
    internal static unsafe NativeLayouts.fuq* ExchangeFuqPointerAlt(NativeLayouts.fuq** _Val, NativeLayouts.fuq** _New_val)
    {
      NativeLayouts.fuq* fuqPtr = (NativeLayouts.fuq*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return fuqPtr;
    }

    /// <summary>
    /// Same 40-byte release as FreeFuqNode.
    /// </summary>
    internal static unsafe void FreeFuqNodeAlt(NativeLayouts.fuk* _Al, NativeLayouts.fuq* _Ptr)
    {
      Module1.delete((void*) _Ptr, 40UL);
    }

    /// <summary>
    /// Exchange for an fqw slot with a typed source slot.
    /// </summary>
    internal static unsafe NativeLayouts.fqw* ExchangeFqwPointer(NativeLayouts.fqw** _Val, NativeLayouts.fqw** _New_val)
    {
      NativeLayouts.fqw* fqwPtr = (NativeLayouts.fqw*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return fqwPtr;
    }

    /// <summary>
    /// Same 48-byte release as FreeFqwNode.
    /// </summary>
    internal static unsafe void FreeFqwNodeAlt(NativeLayouts.ftj* _Al, NativeLayouts.fqw* _Ptr)
    {
      Module1.delete((void*) _Ptr, 48UL);
    }

    internal static unsafe NativeLayouts.fuq** ReturnFuqPointerPointerValue(NativeLayouts.fuq** _Val) => _Val;

    internal static unsafe NativeLayouts.fqw** ReturnFqwPointerPointerAlt(NativeLayouts.fqw** _Arg) => _Arg;

    internal static unsafe void NoOpFva(NativeLayouts.Block24Slot071* self)
    {
    }

    internal static unsafe NativeLayouts.dyb* ReturnDybPointerValue(NativeLayouts.dyb* _Val) => _Val;

    internal static unsafe NativeLayouts.dyb* DereferenceDybPointer(NativeLayouts.dyb** _Val) => (NativeLayouts.dyb*) *_Val;

    internal static unsafe NativeLayouts.fuq** ReturnFuqPointerPointerArg(NativeLayouts.fuq** _Arg) => _Arg;

    internal static unsafe void* PlacementNew(
      ulong size,
      void* _Where,
      bz.__clr_placement_new_t tag)
    {
      return _Where;
    }

    internal static unsafe void* PlacementNew(
      ulong size,
      void* _Where,
      ad.__clr_placement_new_t tag)
    {
      return _Where;
    }

    /// <summary>
    /// Returns null whatever self holds. The iterator reports no container.
    /// </summary>
    internal static unsafe NativeLayouts._Container_base0* NullContainerBase(NativeLayouts._Iterator_base0* self) => (NativeLayouts._Container_base0*) null;

    /// <summary>
    /// Runs capf cleanup and, when bit 0 of flags is set, frees 312 bytes. self is returned either
    /// way.
    /// </summary>
    internal static unsafe void* DestroyIntgObj(TORNENO.RuleEngine.Balance.IntgObj* self, uint flags)
    {
      Module1.capf(self);
      if (((int) flags & 1) != 0)
        Module1.delete((void*) self, 312UL);
      return (void*) self;
    }

    /// <summary>
    /// Treats the first 8 bytes of self as an address and adds 28. For example, a stored value of
    /// 1000 gives 1028. When self was filled by InitFvpFromNode, the result points 28 bytes into
    /// that 40-byte fuq element.
    /// </summary>
    internal static unsafe NativeLayouts.fux* ComputeFuxFromFvp(NativeLayouts.Record8Bytes96* self) => (NativeLayouts.fux*) (*(long*) self + 28L);

    /// <summary>
    /// Two positions are equal when their first 8 bytes, the stored node pointers, match. Nothing
    /// else is compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareFvrEquality(NativeLayouts.NativeBlock8_29* self, NativeLayouts.NativeBlock8_29* _Right) => *(long*) self == *(long*) _Right;

    /// <summary>
    /// Stores bwqo's result for the key into result's first 8 bytes and returns result, so the
    /// caller can chain on the same object.
    /// </summary>
    internal static unsafe NativeLayouts.Record8Bytes96* ConstructFvpFromKey(
      NativeLayouts.Record16_064* self,
      NativeLayouts.Record8Bytes96* result,
      int* _Keyval)
    {
      *(long*) result = (long) Module1.bwqo(self, _Keyval);
      return result;
    }

    /// <summary>
    /// Copies the record's first 8 bytes into result.
    /// </summary>
    internal static unsafe NativeLayouts.Record8Bytes96* CopyFvpFromFui(NativeLayouts.Record16_064* self, NativeLayouts.Record8Bytes96* result)
    {
      *(long*) result = *(long*) self;
      return result;
    }

    /// <summary>
    /// Forwards the frame to bwqr together with self.
    /// </summary>
    internal static unsafe void ReleasePpFrame(NativeLayouts.pp* self, TORNENO.RuleEngine.RuleEngineData.CsrsFrame* _Val)
    {
      Module1.bwqr(self, _Val);
    }

    /// <summary>
    /// Stores the node pointer as the position's only state. The list argument is not recorded.
    /// </summary>
    internal static unsafe NativeLayouts.Record8Bytes96* InitFvpFromNode(NativeLayouts.Record8Bytes96* self, NativeLayouts.fuq* node, NativeLayouts.SixteenByteBlock114* list)
    {
      *(long*) self = (long) node;
      return self;
    }

    /// <summary>
    /// Same as InitFvpFromNode for the NativeBlock8_29 layout, so positions made this way can be
    /// compared with CompareFvrEquality.
    /// </summary>
    internal static unsafe NativeLayouts.NativeBlock8_29* InitFvrFromNode(NativeLayouts.NativeBlock8_29* self, NativeLayouts.fuq* node, NativeLayouts.SixteenByteBlock114* list)
    {
      *(long*) self = (long) node;
      return self;
    }

    internal static unsafe NativeLayouts.fux* ReturnFuxPointerAlt(NativeLayouts.fux* _Val) => _Val;

    /// <summary>
    /// Same 28-byte offset as ComputeFuxFromFvp.
    /// </summary>
    internal static unsafe NativeLayouts.fux* ComputeFuxFromFvpAlt(NativeLayouts.Record8Bytes96* self) => (NativeLayouts.fux*) (*(long*) self + 28L);

    /// <summary>
    /// Stores _Pnode and ignores _Plist, like the other init-from-node helpers.
    /// </summary>
    internal static unsafe NativeLayouts.Block8Item34* InitFvqFromNode(
      NativeLayouts.Block8Item34* self,
      NativeLayouts.fuq* _Pnode,
      NativeLayouts.SixteenByteBlock114* _Plist)
    {
      *(long*) self = (long) _Pnode;
      return self;
    }

    /// <summary>
    /// Applies the 28-byte offset to the node pointer held by an fvr position.
    /// </summary>
    internal static unsafe NativeLayouts.fux* ComputeFuxFromFvr(NativeLayouts.NativeBlock8_29* self) => (NativeLayouts.fux*) (*(long*) self + 28L);

    internal static unsafe NativeLayouts.NativeLayout49* ReturnMbPointer(NativeLayouts.NativeLayout49* _Arg) => _Arg;

    internal static unsafe void NoOpAgeCompare(NativeLayouts.age* _Left, NativeLayouts.age* _Right)
    {
    }

    /// <summary>
    /// Copies the 8-byte node pointer from one position layout to another.
    /// </summary>
    internal static unsafe NativeLayouts.EightByteBlock13* CopyFvpToFvt(NativeLayouts.Record8Bytes96* self, NativeLayouts.EightByteBlock13* result)
    {
      *(long*) result = *(long*) self;
      return result;
    }

    internal static unsafe NativeLayouts.EightByteBlock13* InitFvtFromNode(NativeLayouts.EightByteBlock13* self, NativeLayouts.fuq* node, NativeLayouts.SixteenByteBlock114* list)
    {
      *(long*) self = (long) node;
      return self;
    }

    /// <summary>
    /// Empty body: nothing is freed for the node.
    /// </summary>
    internal static unsafe void NoOpFujRelease(NativeLayouts.SixteenByteBlock114* self, NativeLayouts.fuq* _Ptr)
    {
    }

    /// <summary>
    /// Forwards destination then source to astq, which performs the frame assignment.
    /// </summary>
    internal static unsafe void AssignCsrsFrame(
      TORNENO.RuleEngine.RuleEngineData.CsrsFrame* _Obj,
      TORNENO.RuleEngine.RuleEngineData.CsrsFrame* source)
    {
      Module1.astq(_Obj, source);
    }

    internal static unsafe void* PlacementNew(
      ulong size,
      void* _Where,
      g.__clr_placement_new_t tag)
    {
      return _Where;
    }

    /// <summary>
    /// Returns self without reading other, so no field of self is changed here.
    /// </summary>
    internal static unsafe TORNENO.RuleEngine.mqc.HPClock* HPClockOperatorAssign(
      TORNENO.RuleEngine.mqc.HPClock* self,
      TORNENO.RuleEngine.mqc.HPClock* other)
    {
      return self;
    }

    /// <summary>
    /// Appends the decimal form of err to the prefix. For example, err 5 gives "RMQ5" and err -5
    /// gives "RMQ-5".
    /// </summary>
    internal static string BuildRmqErrorMessage(int err)
    {
      StringBuilder stringBuilder = new StringBuilder("RMQ");
      stringBuilder.Append(err);
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Delegates the destroy step to bwsg.
    /// </summary>
    internal static unsafe void DestroyFvu(NativeLayouts.SizedNativeBlock11* self) => Module1.bwsg(self);

    /// <summary>
    /// Delegates the destroy step to bwsh.
    /// </summary>
    internal static unsafe void DestroyFvv(NativeLayouts.SizedNativeBlock10* self) => Module1.bwsh(self);

    internal static unsafe NativeLayouts.fvw* FvuAsFvw(NativeLayouts.SizedNativeBlock11* self) => (NativeLayouts.fvw*) self;

    internal static unsafe NativeLayouts.fvx* FvvAsFvx(NativeLayouts.SizedNativeBlock10* self) => (NativeLayouts.fvx*) self;

    internal static unsafe NativeLayouts.fvw* FvyAsFvw(NativeLayouts.NativeBlock24_082* self) => (NativeLayouts.fvw*) self;

    internal static unsafe NativeLayouts.fvx* FvzAsFvx(NativeLayouts.NativeBlock24_072* self) => (NativeLayouts.fvx*) self;

    /// <summary>
    /// Empty body: the range of report pointers and the allocator are not touched.
    /// </summary>
    internal static unsafe void ReleaseMQualityReportRange(
      TORNENO.RuleEngine.mqc.MQualityReport** _First,
      TORNENO.RuleEngine.mqc.MQualityReport** _Last,
      NativeLayouts.fvw* _Al)
    {
    }

    internal static unsafe void ReleaseMQualityCheckerRange(
      TORNENO.RuleEngine.mqc.MQualityChecker** _First,
      TORNENO.RuleEngine.mqc.MQualityChecker** _Last,
      NativeLayouts.fvx* _Al)
    {
    }

    internal static unsafe NativeLayouts.fvw* ReturnFvwPointer(NativeLayouts.fvw* self) => self;

    internal static unsafe NativeLayouts.fvx* ReturnFvxPointer(NativeLayouts.fvx* self) => self;

    /// <summary>
    /// Compares the single byte at each pointer. It does not walk a string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareSbyteEquality(sbyte* _Left, sbyte* _Right) => (int) *_Left == (int) *_Right;

    internal static unsafe void* PlacementNew(
      ulong size,
      void* _Where,
      ap.__clr_placement_new_t tag)
    {
      return _Where;
    }

    internal static unsafe void delete(void* pointer, void* place, ap.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Copies a 72-byte TankPrvData block from other into self through bwta, which receives both
    /// the destination and source sizes.
    /// </summary>
    internal static unsafe TORNENO.RuleEngine.RuleEngineData.TankInfo.TankPrvData* AssignTankPrvData(
      TORNENO.RuleEngine.RuleEngineData.TankInfo.TankPrvData* self,
      TORNENO.RuleEngine.RuleEngineData.TankInfo.TankPrvData* other)
    {
      // Skips the copy when both pointers are the same object, so a block is never copied onto
      // itself.
      if ((IntPtr) self != (IntPtr) other)
        Module1.bwta((void*) self, 72UL, (void*) other, 72UL);
      return self;
    }

    /// <summary>
    /// Runs bwtd cleanup, then frees 24 bytes only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyTankInfo2(TORNENO.RuleEngine.RuleEngineData.TankInfo* self, uint flags)
    {
      Module1.bwtd(self);
      if (((int) flags & 1) != 0)
        Module1.delete((void*) self, 24UL);
      return (void*) self;
    }

    internal static unsafe void NoOpShipData(TORNENO.RuleEngine.PanelAutomation.ShipData* self)
    {
    }

    /// <summary>
    /// Writes ShType into the first 4 bytes of ShipData. No other field is changed.
    /// </summary>
    internal static unsafe void SetShipDataType(TORNENO.RuleEngine.PanelAutomation.ShipData* self, int ShType)
    {
      *(int*) self = ShType;
    }

    /// <summary>
    /// Writes refpnlid into the first 4 bytes of CopyData.
    /// </summary>
    internal static unsafe void SetCopyDataPanelId(
      TORNENO.RuleEngine.PanelAutomation.CopyData* self,
      int refpnlid)
    {
      *(int*) self = refpnlid;
    }

    /// <summary>
    /// Passes the stream base to capv with 8192 and 12288, then returns the same pointer for
    /// chaining.
    /// </summary>
    internal static unsafe NativeLayouts.ios_base* ConfigureIosBase(NativeLayouts.ios_base* _Iosbase)
    {
      Module1.capv(_Iosbase, 8192, 12288);
      return _Iosbase;
    }

    /// <summary>
    /// Passes the same address to bwys as both Block16Long010 and fxu.
    /// </summary>
    internal static unsafe void DestroyFwy(NativeLayouts.NativeLayout80* self) => Module1.bwys((NativeLayouts.Block16Long010*) self, (NativeLayouts.fxu*) self);

    /// <summary>
    /// Clears the first 8 bytes and returns self.
    /// </summary>
    internal static unsafe NativeLayouts.Record8Bytes90* ZeroNz(NativeLayouts.Record8Bytes90* self)
    {
      *(long*) self = 0L;
      return self;
    }

    internal static unsafe NativeLayouts.NativeBlock8_23* ZeroOb(NativeLayouts.NativeBlock8_23* self)
    {
      *(long*) self = 0L;
      return self;
    }

    internal static unsafe NativeLayouts.Block8Item28* ZeroVp(NativeLayouts.Block8Item28* self)
    {
      *(long*) self = 0L;
      return self;
    }

    /// <summary>
    /// Forwards the value to bwyp for the block.
    /// </summary>
    internal static unsafe void InsertOmValue(NativeLayouts.SizedNativeBlock26* self, NativeLayouts.CharSequence* _Val)
    {
      Module1.bwyp(self, _Val);
    }

    /// <summary>
    /// Delegates clearing to bwwp.
    /// </summary>
    internal static unsafe void ClearOm(NativeLayouts.SizedNativeBlock26* self) => Module1.bwwp(self);

    internal static unsafe void DestroyFxa(NativeLayouts.Record16_076* self) => Module1.bwys((NativeLayouts.Block16Long010*) self, (NativeLayouts.fxu*) self);

    /// <summary>
    /// Forwards the stiffener to bwyv. bwyv receives the pointer and does the insertion.
    /// </summary>
    internal static unsafe void InsertFwwStiffener(NativeLayouts.NativeValueBlock* self, TORNENO.RuleEngine.PanelAutomation.StiffenerData* _Val)
    {
      Module1.bwyv(self, _Val);
    }

    internal static unsafe void ClearFww(NativeLayouts.NativeValueBlock* self) => Module1.bwwy(self);

    /// <summary>
    /// Forwards the frame slot to bwzc.
    /// </summary>
    internal static unsafe void InsertPoFrame(NativeLayouts.SizedNativeBlock04* self, TORNENO.RuleEngine.RuleEngineData.CsrsFrame** _Val)
    {
      Module1.bwzc(self, _Val);
    }

    /// <summary>
    /// Forwards the bulkhead slot to bwzd.
    /// </summary>
    internal static unsafe void InsertFwuBulkhead(NativeLayouts.SizedNativeBlock02* self, TORNENO.RuleEngine.RuleEngineData.Bulkhead** _Val)
    {
      Module1.bwzd(self, _Val);
    }

    /// <summary>
    /// Forwards the tank slot to bwzf.
    /// </summary>
    internal static unsafe void InsertFwtTank(NativeLayouts.SizedNativeBlock07* self, TORNENO.RuleEngine.RuleEngineData.TankInfo** _Val)
    {
      Module1.bwzf(self, _Val);
    }

    internal static unsafe void NoOpVg(NativeLayouts.NativeBlock32* self)
    {
    }

    internal static unsafe void NoOpVk(NativeLayouts.vk* self)
    {
    }

    internal static unsafe sbyte* ReturnSbytePointer(sbyte* _Val) => _Val;

    internal static unsafe void NoOpFxsRelease(NativeLayouts.Block16Long010* self, NativeLayouts.fxt* _Ptr)
    {
    }

    internal static unsafe NativeLayouts.Block16Long010* FxaAsFxs(NativeLayouts.Record16_076* self) => (NativeLayouts.Block16Long010*) self;

    internal static unsafe NativeLayouts.fxu* FxaAsFxu(NativeLayouts.Record16_076* self) => (NativeLayouts.fxu*) self;

    internal static unsafe NativeLayouts.fxv* FwwAsFxv(NativeLayouts.NativeValueBlock* self) => (NativeLayouts.fxv*) self;

    internal static unsafe NativeLayouts.fxv* FwwAsFxvAlt(NativeLayouts.NativeValueBlock* self) => (NativeLayouts.fxv*) self;

    internal static unsafe NativeLayouts.fxv* ReturnFxvPointerArg(NativeLayouts.fxv* self, NativeLayouts.fxv* _Al) => self;

    internal static unsafe NativeLayouts.ago* JaAsAgo(NativeLayouts.ja* self) => (NativeLayouts.ago*) self;

    internal static unsafe void NoOpVkBxty(NativeLayouts.vk._Bxty* self)
    {
    }

    internal static unsafe NativeLayouts.fxv* FxvOperatorAssign(NativeLayouts.fxv* self, NativeLayouts.fxv* other) => self;

    internal static unsafe NativeLayouts.ahf* OmAsAhf(NativeLayouts.SizedNativeBlock26* self) => (NativeLayouts.ahf*) self;

    internal static unsafe NativeLayouts.fxu* FycAsFxu(NativeLayouts.Block16Record052* self) => (NativeLayouts.fxu*) self;

    /// <summary>
    /// Replaces the record's first 8 bytes with bxaa's result for its fxu view. bxaa runs before
    /// the store.
    /// </summary>
    internal static unsafe void StoreFxaLong(NativeLayouts.Record16_076* self)
    {
      *(long*) self = (long) Module1.bxaa((NativeLayouts.fxu*) self);
    }

    /// <summary>
    /// Maps the bits of _Mode to a new bit set one bit at a time. No other bits of _Mode are read.
    /// </summary>
    internal static int ComputeOpenModeFlags(int _Mode)
    {
      int num = 0;
      // Bit 0 clear starts the result at 4, bit 1 clear adds 2, bit 3 (value 8) adds 8, and bit 2
      // (value 4) adds 16. Examples: _Mode 0 gives 6, 1 gives 2, 2 gives 4, 3 gives 0, and 12
      // gives 30.
      if ((_Mode & 1) == 0)
        num = 4;
      int val = num;
      if ((_Mode & 2) == 0)
        val |= 2;
      if ((_Mode & 8) != 0)
        val |= 8;
      if ((_Mode & 4) != 0)
        val |= 16;
      return val;
    }

    internal static unsafe NativeLayouts.fxv* FydAsFxv(NativeLayouts.Block24_70* self) => (NativeLayouts.fxv*) self;

    internal static unsafe NativeLayouts.fxv* FydAsFxvAlt(NativeLayouts.Block24_70* self) => (NativeLayouts.fxv*) self;

    internal static unsafe NativeLayouts.fyf* FwuAsFyf(NativeLayouts.SizedNativeBlock02* self) => (NativeLayouts.fyf*) self;

    internal static unsafe NativeLayouts.fyg* FwtAsFyg(NativeLayouts.SizedNativeBlock07* self) => (NativeLayouts.fyg*) self;

    internal static unsafe NativeLayouts.ago* VgAsAgo(NativeLayouts.NativeBlock32* self) => (NativeLayouts.ago*) self;

    internal static unsafe NativeLayouts.ago* JaAsAgoAlt(NativeLayouts.ja* self) => (NativeLayouts.ago*) self;

    internal static unsafe void NoOpJaAssign(NativeLayouts.ja* self, NativeLayouts.ja* _Right)
    {
    }

    internal static unsafe void NoOpVkRelease(NativeLayouts.vk* self)
    {
    }

    internal static unsafe NativeLayouts.ago* ReturnAgoPointerArg(NativeLayouts.ago* self, NativeLayouts.ago* _Al) => self;

    /// <summary>
    /// Copies one UTF-16 char from _Right to _Left.
    /// </summary>
    internal static unsafe void CopyCharValue(char* _Left, char* _Right)
    {
      *_Left = *_Right;
    }

    internal static unsafe NativeLayouts.ahf* AokAsAhf(NativeLayouts.Block24Record01* self) => (NativeLayouts.ahf*) self;

    internal static unsafe NativeLayouts.fyf* FyhAsFyf(NativeLayouts.Block24_77* self) => (NativeLayouts.fyf*) self;

    internal static unsafe NativeLayouts.fyg* FyiAsFyg(NativeLayouts.NativeBlock24_032* self) => (NativeLayouts.fyg*) self;

    internal static unsafe NativeLayouts.ago* VgAsAgoAlt(NativeLayouts.NativeBlock32* self) => (NativeLayouts.ago*) self;

    internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* ReturnStiffenerDataPointer(
      TORNENO.RuleEngine.PanelAutomation.StiffenerData* _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Negates bhcd's result, so it is true exactly when bhcd reports false for the sequence and
    /// the C string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualDyCString(NativeLayouts.CharSequence* _Left, sbyte* _Right) => !Module1.bhcd(_Left, _Right);

    internal static unsafe TORNENO.RuleEngine.RuleEngineData.TankInfo** ReturnTankInfoPointerPointer(
      TORNENO.RuleEngine.RuleEngineData.TankInfo** _Arg)
    {
      return _Arg;
    }

    internal static unsafe NativeLayouts.SizedNativeBlock04** ReturnPoPointerPointer(NativeLayouts.SizedNativeBlock04** _Arg) => _Arg;

    /// <summary>
    /// Compares the two stored pointers as unsigned 64-bit values and returns the slot holding the
    /// larger one. On a tie, _Left is returned.
    /// </summary>
    internal static unsafe sbyte** MaxSbytePointer(sbyte** _Left, sbyte** _Right) => (ulong) *(long*) _Left >= (ulong) *(long*) _Right ? _Left : _Right;

    internal static unsafe NativeLayouts.fxb* ReturnFxbPointer(NativeLayouts.fxb* _Val) => _Val;

    internal static unsafe NativeLayouts.fxv* ReturnFxvPointerValue(NativeLayouts.fxv* _Arg) => _Arg;

    internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* ExchangeStiffenerDataPointer(
      TORNENO.RuleEngine.PanelAutomation.StiffenerData** _Val,
      void** _New_val)
    {
      TORNENO.RuleEngine.PanelAutomation.StiffenerData* stiffenerDataPtr = (TORNENO.RuleEngine.PanelAutomation.StiffenerData*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return (TORNENO.RuleEngine.PanelAutomation.StiffenerData*) stiffenerDataPtr;
    }

    internal static unsafe NativeLayouts.SizedNativeBlock01* ReturnOgPointer(NativeLayouts.SizedNativeBlock01* _Val) => _Val;

    internal static unsafe void NoOpVvCompare(NativeLayouts.vv* _Left, NativeLayouts.vv* _Right)
    {
    }

    internal static unsafe NativeLayouts.SizedNativeBlock01* ReturnOgPointerAlt(NativeLayouts.SizedNativeBlock01* _Val) => _Val;

    internal static unsafe void NoOpVvAssign(NativeLayouts.vv* _Left, NativeLayouts.vv* _Right)
    {
    }

    internal static unsafe NativeLayouts.ago* ReturnAgoPointer(NativeLayouts.ago* _Arg) => _Arg;

    internal static unsafe sbyte* ReturnSbytePointerAlt(sbyte* _Val) => _Val;

    internal static unsafe NativeLayouts.Block16Long010* ReturnFxsPointer(NativeLayouts.Block16Long010* _Val) => _Val;

    /// <summary>
    /// Empty body: the bulkhead pointer range and allocator are not touched.
    /// </summary>
    internal static unsafe void ReleaseBulkheadRange(
      TORNENO.RuleEngine.RuleEngineData.Bulkhead** _First,
      TORNENO.RuleEngine.RuleEngineData.Bulkhead** _Last,
      NativeLayouts.fyf* _Al)
    {
    }

    internal static unsafe void ReleaseTankInfoRange(
      TORNENO.RuleEngine.RuleEngineData.TankInfo** _First,
      TORNENO.RuleEngine.RuleEngineData.TankInfo** _Last,
      NativeLayouts.fyg* _Al)
    {
    }

    internal static unsafe void NoOpCharPointerPointer(char** _Obj)
    {
    }

    /// <summary>
    /// Copies the char pointer stored at source into _Obj.
    /// </summary>
    internal static unsafe void AssignCharPointer(char** _Obj, char** source)
    {
      *(long*) _Obj = (long) *source;
    }

    internal static unsafe char* ReturnCharPointer(char* _Ptr) => _Ptr;

    internal static unsafe NativeLayouts.vk* ReturnVkPointer(NativeLayouts.vk* _Val) => _Val;

    internal static unsafe NativeLayouts.vk* ReturnVkPointerAlt(NativeLayouts.vk* _Val) => _Val;

    /// <summary>
    /// Reads the first 8 bytes as a buffer value. It returns without a call when that value is 0,
    /// and otherwise passes the value to bwwy.
    /// </summary>
    internal static unsafe void ReleaseFypBuffer(NativeLayouts.fyp* self)
    {
      ulong num = (ulong) *(long*) self;
      if (num == 0UL)
        return;
      Module1.bwwy(num);
    }

    internal static unsafe NativeLayouts.ahf* ReturnAhfPointer(NativeLayouts.ahf* self) => self;

    internal static unsafe NativeLayouts.fxt* AllocateFxtNodes(NativeLayouts.fxu* self, ulong _Count)
    {
      // 288230376151711743 × 64 = 18446744073709551552, the last product that fits in 64 bits. For
      // example, 63 elements need 4032 bytes and use @new, while 64 need 4096 and use axnr.
      if (_Count > 288230376151711743UL)
        Module1.asrr();
      ulong n = _Count * 64UL;
      void* ptr;
      if (n >= 4096UL)
        ptr = Module1.axnr(n);
      else
        ptr = n != 0UL ? Module1.@new(n) : (void*) null;
      return (NativeLayouts.fxt*) ptr;
    }

    /// <summary>
    /// Rejects capacities above the limit that AllocateStiffenerData and MaxSizeFww use, by calling
    /// bxat. The capacity is then passed to bxau.
    /// </summary>
    internal static unsafe void ReserveFwwCapacity(NativeLayouts.NativeValueBlock* self, ulong _Newcapacity)
    {
      if (_Newcapacity > 88686269585142075UL)
        Module1.bxat();
      Module1.bxau(self, _Newcapacity);
    }

    internal static unsafe NativeLayouts.fxv* ReturnFxvPointerOnly(NativeLayouts.fxv* self) => self;

    internal static unsafe NativeLayouts.fyf* ReturnFyfPointer(NativeLayouts.fyf* self) => self;

    internal static unsafe NativeLayouts.fyg* ReturnFygPointer(NativeLayouts.fyg* self) => self;

    /// <summary>
    /// Returns one less than the limit MaxSizeAgo reports. The argument is not read.
    /// </summary>
    internal static unsafe ulong MaxSizeJa(NativeLayouts.ja* self) => 9223372036854775806;

    internal static unsafe void NoOpCharRange(char* _Ptr, ulong _Size)
    {
    }

    /// <summary>
    /// Allocates _Count 2-byte chars. The limit 9223372036854775807 × 2 = 18446744073709551614
    /// keeps the byte count within 64 bits.
    /// </summary>
    internal static unsafe char* AllocateCharBuffer(NativeLayouts.ago* self, ulong _Count)
    {
      if (_Count > 9223372036854775807UL)
        Module1.asrr();
      ulong n = _Count * 2UL;
      void* ptr;
      // Example: 2047 chars need 4094 bytes and use @new, while 2048 chars need 4096 bytes and use
      // axnr.
      if (n >= 4096UL)
        ptr = Module1.axnr(n);
      else
        ptr = n != 0UL ? Module1.@new(n) : (void*) null;
      return (char*) ptr;
    }

    internal static unsafe ulong MaxSizeFww(NativeLayouts.NativeValueBlock* self) => 88686269585142075;

    internal static unsafe ulong MaxSizeAgo(NativeLayouts.ago* allocator) => 9223372036854775807;

    internal static unsafe ulong MaxSizeFxv(NativeLayouts.fxv* allocator) => 88686269585142075;

    /// <summary>
    /// Allocates _Count 208-byte StiffenerData records without constructing them. The caller fills
    /// in the returned memory.
    /// </summary>
    internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* AllocateStiffenerData(
      NativeLayouts.fxv* self,
      ulong _Count)
    {
      // 88686269585142075 × 208 = 18446744073709551600, so counts above this are sent to asrr
      // before the multiplication.
      if (_Count > 88686269585142075UL)
        Module1.asrr();
      ulong n = _Count * 208UL;
      void* ptr;
      // Example: 19 records need 3952 bytes and use @new, while 20 records need 4160 bytes and use
      // axnr.
      if (n >= 4096UL)
        ptr = Module1.axnr(n);
      else
        ptr = n != 0UL ? Module1.@new(n) : (void*) null;
      return (TORNENO.RuleEngine.PanelAutomation.StiffenerData*) ptr;
    }

    internal static unsafe NativeLayouts.SizedNativeBlock26* ReturnOmPointer(NativeLayouts.SizedNativeBlock26* _Arg) => _Arg;

    internal static unsafe NativeLayouts.fwz* ReturnFwzPointer(NativeLayouts.fwz* _Arg) => _Arg;

    /// <summary>
    /// Exchange for an fxt slot: it writes the new pointer and returns the old one.
    /// </summary>
    internal static unsafe NativeLayouts.fxt* ExchangeFxtPointer(NativeLayouts.fxt** _Val, NativeLayouts.fxt** _New_val)
    {
      NativeLayouts.fxt* fxtPtr = (NativeLayouts.fxt*) *(IntPtr*) _Val;
      *(long*) _Val = (long) *_New_val;
      return fxtPtr;
    }

    /// <summary>
    /// Frees 64 bytes, the element size AllocateFxtNodes uses. _Al is not read.
    /// </summary>
    internal static unsafe void FreeFxtNode(NativeLayouts.fxu* _Al, NativeLayouts.fxt* _Ptr)
    {
      Module1.delete((void*) _Ptr, 64UL);
    }

    internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* ReturnStiffenerDataPointerAlt(
      TORNENO.RuleEngine.PanelAutomation.StiffenerData* _Arg)
    {
      return _Arg;
    }

    internal static unsafe NativeLayouts.fxv* ReturnFxvPointerAlt(NativeLayouts.fxv* _Arg) => _Arg;

    internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData** ReturnStiffenerDataPointerPointer(
      TORNENO.RuleEngine.PanelAutomation.StiffenerData** _Arg)
    {
      return _Arg;
    }

    internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData** ReturnStiffenerDataPointerPointerAlt(
      TORNENO.RuleEngine.PanelAutomation.StiffenerData** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Returns the StiffenerData pointer stored at _It, the iterator's current element.
    /// </summary>
    internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* DereferenceStiffenerDataIterator(
      TORNENO.RuleEngine.PanelAutomation.StiffenerData** _It)
    {
      return (TORNENO.RuleEngine.PanelAutomation.StiffenerData*) *_It;
    }

    internal static unsafe TORNENO.RuleEngine.RuleEngineData.CsrsFrame** ReturnCsrsFramePointerPointer(
      TORNENO.RuleEngine.RuleEngineData.CsrsFrame** _Arg)
    {
      return _Arg;
    }

    internal static unsafe TORNENO.RuleEngine.RuleEngineData.TankInfo** ReturnTankInfoPointerPointerAlt(
      TORNENO.RuleEngine.RuleEngineData.TankInfo** _Arg)
    {
      return _Arg;
    }

    internal static unsafe TORNENO.RuleEngine.RuleEngineData.BoundaryElement** ReturnBoundaryElementPointerPointer(
      TORNENO.RuleEngine.RuleEngineData.BoundaryElement** _Arg)
    {
      return _Arg;
    }

    /// <summary>
    /// Returns the BoundaryElement pointer stored at _It, the iterator's current element.
    /// </summary>
    internal static unsafe TORNENO.RuleEngine.RuleEngineData.BoundaryElement* DereferenceBoundaryElementIterator(
      TORNENO.RuleEngine.RuleEngineData.BoundaryElement** _It)
    {
      return (TORNENO.RuleEngine.RuleEngineData.BoundaryElement*) *_It;
    }
}
