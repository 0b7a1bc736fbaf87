/*
 * Gathers small unsafe helpers that work on raw native layouts for the rest of Module1. Identity
 * and pass-through functions return one of their pointer arguments unchanged, and cast functions
 * reinterpret an address as another layout without moving or checking it. Other helpers read or
 * write the first 8 bytes of a block, or hand that value to another routine together with the
 * block itself. The array allocators turn an element count into a byte size and reject counts
 * whose size would overflow. They then choose axnr for 4096 bytes or more, @new for smaller
 * non-zero sizes, and null for zero. None of the helpers keeps state of its own; fixed-size
 * deallocators, Free helpers and Reserve helpers each forward to another routine after a size,
 * zero or limit check.
 */
using System.Runtime.CompilerServices;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary>
    /// Extern sized delete with an unmanaged implementation and PreserveSig, so it has no managed
    /// body and no HRESULT translation. SuppressUnmanagedCodeSecurity skips the per-call security
    /// check. The Deallocate helpers in this class call this overload, passing the block first and
    /// its byte count second.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* p0, ulong p1);
    
    /// <summary>
    /// Second delete overload: it takes a pointer to a nothrow_t layout as its second argument in
    /// place of a byte count, so overload resolution picks it only when that pointer type is
    /// passed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* p0, NativeLayouts.nothrow_t* p1);
    
    /// <summary>
    /// Views the record as aft, passes it to bbrp, and writes the 64-bit result over the record's
    /// first 8 bytes. The right-hand side is evaluated before the store, so bbrp sees the record as
    /// it was. After the call the old leading field is gone, so callers must not rely on it.
    /// </summary>
    internal static void StoreTlFromAft(NativeLayouts.Record16_090* b)
    {
        *(long*)b = bbrp((NativeLayouts.aft*)b);
    }
    
    /// <summary>
    /// Same shape as StoreTlFromAft, but through the afx view and bbrq. The record is first read
    /// through bbrq, and its leading 8 bytes are then replaced by bbrq's result.
    /// </summary>
    internal static void StoreToFromAfx(NativeLayouts.Record16_089* b)
    {
        *(long*)b = bbrq((NativeLayouts.afx*)b);
    }
    
    /// <summary>
    /// Returns b as given; _Al is never read, so its value, even null, has no effect. No copy is
    /// made: the caller gets back the exact address it passed in.
    /// </summary>
    internal static NativeLayouts.NativeAga* IdentityAga(NativeLayouts.NativeAga* b, NativeLayouts.NativeAga* _Al)
    {
        return b;
    }
    
    /// <summary>
    /// Same as IdentityAga for the agc layout: the first pointer comes back unchanged and _Al is
    /// ignored.
    /// </summary>
    internal static NativeLayouts.agc* IdentityAgc(NativeLayouts.agc* b, NativeLayouts.agc* _Al)
    {
        return b;
    }
    
    /// <summary>
    /// From here through IdentityAgcCopy, each SpecialName helper returns b and never reads A_0.
    /// The two arguments may therefore differ, or A_0 may be null, without changing the result.
    /// </summary>
    [SpecialName]
    internal static NativeLayouts.NativeAxl* IdentityAxl(NativeLayouts.NativeAxl* b, NativeLayouts.NativeAxl* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAap* IdentityAap(NativeLayouts.NativeAap* b, NativeLayouts.NativeAap* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAas* IdentityAas(NativeLayouts.NativeAas* b, NativeLayouts.NativeAas* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAav* IdentityAav(NativeLayouts.NativeAav* b, NativeLayouts.NativeAav* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAax* IdentityAax(NativeLayouts.NativeAax* b, NativeLayouts.NativeAax* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAba* IdentityAba(NativeLayouts.NativeAba* b, NativeLayouts.NativeAba* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbd* IdentityAbd(NativeLayouts.NativeAbd* b, NativeLayouts.NativeAbd* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbf* IdentityAbf(NativeLayouts.NativeAbf* b, NativeLayouts.NativeAbf* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbh* IdentityAbh(NativeLayouts.NativeAbh* b, NativeLayouts.NativeAbh* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbk* IdentityAbk(NativeLayouts.NativeAbk* b, NativeLayouts.NativeAbk* A_0)
    {
        return b;
    }
    
    /// <summary>
    /// Identity for NativeAbm. The matching Create helper, CreateAtkFromRg, views its NativeRg
    /// block through this same layout before calling bcdl.
    /// </summary>
    [SpecialName]
    internal static NativeLayouts.NativeAbm* IdentityAbm(NativeLayouts.NativeAbm* b, NativeLayouts.NativeAbm* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbo* IdentityAbo(NativeLayouts.NativeAbo* b, NativeLayouts.NativeAbo* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbr* IdentityAbr(NativeLayouts.NativeAbr* b, NativeLayouts.NativeAbr* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbv* IdentityAbv(NativeLayouts.NativeAbv* b, NativeLayouts.NativeAbv* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbx* IdentityAbx(NativeLayouts.NativeAbx* b, NativeLayouts.NativeAbx* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAbz* IdentityAbz(NativeLayouts.NativeAbz* b, NativeLayouts.NativeAbz* A_0)
    {
        return b;
    }
    
    /// <summary>
    /// The acb layout is the only one in this run whose name lacks the Native prefix; the body
    /// still just hands b back.
    /// </summary>
    [SpecialName]
    internal static NativeLayouts.acb* IdentityAcb(NativeLayouts.acb* b, NativeLayouts.acb* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAcd* IdentityAcd(NativeLayouts.NativeAcd* b, NativeLayouts.NativeAcd* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAcf* IdentityAcf(NativeLayouts.NativeAcf* b, NativeLayouts.NativeAcf* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAch* IdentityAch(NativeLayouts.NativeAch* b, NativeLayouts.NativeAch* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAcj* IdentityAcj(NativeLayouts.NativeAcj* b, NativeLayouts.NativeAcj* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAcl* IdentityAcl(NativeLayouts.NativeAcl* b, NativeLayouts.NativeAcl* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAcn* IdentityAcn(NativeLayouts.NativeAcn* b, NativeLayouts.NativeAcn* A_0)
    {
        return b;
    }
    
    [SpecialName]
    internal static NativeLayouts.NativeAcp* IdentityAcp(NativeLayouts.NativeAcp* b, NativeLayouts.NativeAcp* A_0)
    {
        return b;
    }
    
    /// <summary>
    /// NativeAcq is the view CreateVbFromRu uses for its Record16_042 block. Here the pointer is
    /// only returned, with nothing read through it.
    /// </summary>
    [SpecialName]
    internal static NativeLayouts.NativeAcq* IdentityAcq(NativeLayouts.NativeAcq* b, NativeLayouts.NativeAcq* A_0)
    {
        return b;
    }
    
    /// <summary>
    /// Same body as IdentityAga: b is returned and the second pointer ignored, so the two are
    /// interchangeable for callers.
    /// </summary>
    [SpecialName]
    internal static NativeLayouts.NativeAga* IdentityAgaCopy(NativeLayouts.NativeAga* b, NativeLayouts.NativeAga* A_0)
    {
        return b;
    }

    /// <summary>
    /// Same body as IdentityAgc; the second agc pointer is not read.
    /// </summary>
    [SpecialName]
    internal static NativeLayouts.agc* IdentityAgcCopy(NativeLayouts.agc* b, NativeLayouts.agc* A_0)
    {
        return b;
    }
    
    /// <summary>
    /// Reinterprets the block's address as AllocatorBmc. Nothing is checked or copied: the result
    /// aliases b, and null stays null. Every Cast helper through CastBnuToBno follows this pattern,
    /// so the caller alone must ensure the memory really has the target layout.
    /// </summary>
    internal static NativeLayouts.AllocatorBmc* CastBmxToBmc(NativeLayouts.NativeBlock16_95* b)
    {
        return (NativeLayouts.AllocatorBmc*)b;
    }
    
    internal static NativeLayouts.AllocatorBme* CastBmyToBme(NativeLayouts.NativeBlock16_67* b)
    {
        return (NativeLayouts.AllocatorBme*)b;
    }
    
    internal static NativeLayouts.AllocatorBmg* CastBmzToBmg(NativeLayouts.NativeBlock16_66* b)
    {
        return (NativeLayouts.AllocatorBmg*)b;
    }
    
    /// <summary>
    /// bna is reached from two layouts: SizedNativeBlock27 here and Block24Record02 in
    /// CastBnqToBna. Both return the address they receive, only with a different static type.
    /// </summary>
    internal static NativeLayouts.bna* CastBlnToBna(NativeLayouts.SizedNativeBlock27* b)
    {
        return (NativeLayouts.bna*)b;
    }
    
    internal static NativeLayouts.AllocatorBmi* CastBnbToBmi(NativeLayouts.NativeBlock16_71* b)
    {
        return (NativeLayouts.AllocatorBmi*)b;
    }
    
    internal static NativeLayouts.AllocatorBmk* CastBncToBmk(NativeLayouts.NativeBlock16_73* b)
    {
        return (NativeLayouts.AllocatorBmk*)b;
    }
    
    internal static NativeLayouts.AllocatorBmm* CastBndToBmm(NativeLayouts.NativeBlock16_72* b)
    {
        return (NativeLayouts.AllocatorBmm*)b;
    }
    
    internal static NativeLayouts.AllocatorBmo* CastBneToBmo(NativeLayouts.NativeBlock16_68* b)
    {
        return (NativeLayouts.AllocatorBmo*)b;
    }
    
    internal static NativeLayouts.AllocatorBmq* CastBnfToBmq(NativeLayouts.NativeBlock16_79* b)
    {
        return (NativeLayouts.AllocatorBmq*)b;
    }
    
    internal static NativeLayouts.AllocatorBms* CastBngToBms(NativeLayouts.NativeBlock16_69* b)
    {
        return (NativeLayouts.AllocatorBms*)b;
    }
    
    internal static NativeLayouts.AllocatorBmu* CastBnhToBmu(NativeLayouts.NativeBlock16_75* b)
    {
        return (NativeLayouts.AllocatorBmu*)b;
    }
    
    /// <summary>
    /// bni is likewise the target of two casts, from blv here and from Block24_74 in CastBnrToBni.
    /// </summary>
    internal static NativeLayouts.bni* CastBlvToBni(NativeLayouts.blv* b)
    {
        return (NativeLayouts.bni*)b;
    }
    
    internal static NativeLayouts.bnk* CastBnjToBnk(NativeLayouts.NativeBlock24_51* b)
    {
        return (NativeLayouts.bnk*)b;
    }
    
    /// <summary>
    /// bnm, bnn and bno each have a pair of source layouts. blx, bly and blz map here, and
    /// NativeBlock16_35, Block24_72 and Block24_73 map in the later Cast helpers.
    /// </summary>
    internal static NativeLayouts.bnm* CastBlxToBnm(NativeLayouts.blx* b)
    {
        return (NativeLayouts.bnm*)b;
    }
    
    internal static NativeLayouts.bnn* CastBlyToBnn(NativeLayouts.bly* b)
    {
        return (NativeLayouts.bnn*)b;
    }
    
    internal static NativeLayouts.bno* CastBlzToBno(NativeLayouts.blz* b)
    {
        return (NativeLayouts.bno*)b;
    }
    
    internal static NativeLayouts.bna* CastBnqToBna(NativeLayouts.Block24Record02* b)
    {
        return (NativeLayouts.bna*)b;
    }
    
    internal static NativeLayouts.bni* CastBnrToBni(NativeLayouts.Block24_74* b)
    {
        return (NativeLayouts.bni*)b;
    }
    
    internal static NativeLayouts.bnm* CastBnsToBnm(NativeLayouts.NativeBlock16_35* b)
    {
        return (NativeLayouts.bnm*)b;
    }
    
    internal static NativeLayouts.bnn* CastBntToBnn(NativeLayouts.Block24_72* b)
    {
        return (NativeLayouts.bnn*)b;
    }
    
    internal static NativeLayouts.bno* CastBnuToBno(NativeLayouts.Block24_73* b)
    {
        return (NativeLayouts.bno*)b;
    }
    
    /// <summary>
    /// The _Exact_args_t argument is passed by value and not read; b is returned as is.
    /// </summary>
    internal static NativeLayouts.ix* IdentityIx(NativeLayouts.ix* b, NativeLayouts._Exact_args_t A_0)
    {
        return b;
    }
    
    /// <summary>
    /// Stores the address held in _Arg, as a 64-bit integer, into the first 8 bytes of b, then
    /// returns b so the call can be nested. The int behind _Arg is never read, so a null _Arg
    /// simply stores 0.
    /// </summary>
    internal static NativeLayouts.Block8Long068* StoreArgIntoBnv(NativeLayouts.Block8Long068* b, int* _Arg)
    {
        *(long*)b = (long)_Arg;
        return b;
    }
    
    /// <summary>
    /// Reads the first 8 bytes of _Tuple and reinterprets them as an int pointer. The pointer is
    /// returned without being dereferenced: if those bytes hold 0, the result is null. A block
    /// filled the way StoreArgIntoBnv fills its target gives back the address that was stored.
    /// </summary>
    internal static int* ReadTupleValue(NativeLayouts.NativeAyw* _Tuple)
    {
        return (int*)*(long*)_Tuple;
    }
    
    /// <summary>
    /// This and the following single-argument identity helpers, down to IdentityFloatPtr, return
    /// their argument unchanged. Nothing is dereferenced, so a null argument comes back as null.
    /// </summary>
    internal static NativeLayouts.ou* IdentityOu(NativeLayouts.ou* _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.beu* IdentityBeu(NativeLayouts.beu* _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.bev* IdentityBev(NativeLayouts.bev* _Arg)
    {
        return _Arg;
    }

    internal static NativeLayouts.bew* IdentityBew(NativeLayouts.bew* _Arg)
    {
        return _Arg;
    }

    internal static NativeLayouts.bex* IdentityBex(NativeLayouts.bex* _Arg)
    {
        return _Arg;
    }

    internal static NativeLayouts.bfb* IdentityBfb(NativeLayouts.bfb* _Arg)
    {
        return _Arg;
    }

    internal static NativeLayouts.bfc* IdentityBfc(NativeLayouts.bfc* _Arg)
    {
        return _Arg;
    }

    internal static NativeLayouts.bae* IdentityBae(NativeLayouts.bae* _Arg)
    {
        return _Arg;
    }

    internal static NativeLayouts.bfd* IdentityBfd(NativeLayouts.bfd* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same pass-through for a pointer to the FatigueScreenGroupResult type, which is declared
    /// outside NativeLayouts.
    /// </summary>
    internal static CSRS.HDF.FatigueScreenGroupResult* IdentityFatigueScreenGroupResult(CSRS.HDF.FatigueScreenGroupResult* _Arg)
    {
        return _Arg;
    }

    internal static float* IdentityFloatPtr(float* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies one float from b into _Ptr; __unnamed000 is not read. Both pointers are dereferenced,
    /// so neither may be null. When both name the same float, the value stays as it was.
    /// </summary>
    internal static void CopyFloatValue(NativeLayouts.agc* __unnamed000, float* _Ptr, float* b)
    {
        *_Ptr = *b;
    }

    /// <summary>
    /// Reads the first 8 bytes of b as a long before the call. It then passes b viewed as
    /// NativeAap, that long, and c to bcct, returning whatever bcct returns. b therefore reaches
    /// bcct twice: as an address, and as the value of its leading field. The Create helpers below
    /// share this shape, each with its own view type and target routine.
    /// </summary>
    internal static NativeLayouts.NativeAtb* CreateAtbFromQw(NativeLayouts.NativeQw* b, NativeLayouts.bij* c)
    {
        long _S1 = *(long*)b;
        return bcct((NativeLayouts.NativeAap*)b, _S1, c);
    }

    internal static NativeLayouts.NativeAtc* CreateAtcFromQx(NativeLayouts.NativeQx* b, NativeLayouts.bik* c)
    {
        long _S2 = *(long*)b;
        return bccv((NativeLayouts.NativeAas*)b, _S2, c);
    }

    /// <summary>
    /// The return type here is Record40Bytes131, the type bccx hands back; the value read from b's
    /// first 8 bytes is passed on as _S3.
    /// </summary>
    internal static NativeLayouts.Record40Bytes131* CreateAtdFromQy(NativeLayouts.NativeQy* b, NativeLayouts.bil* c)
    {
        long _S3 = *(long*)b;
        return bccx((NativeLayouts.NativeAav*)b, _S3, c);
    }

    /// <summary>
    /// bccz returns a Record56Bytes114 pointer, and this helper passes it through untouched after
    /// viewing b as NativeAax.
    /// </summary>
    internal static NativeLayouts.Record56Bytes114* CreateAteFromQz(NativeLayouts.NativeQz* b, NativeLayouts.bim* c)
    {
        long _S4 = *(long*)b;
        return bccz((NativeLayouts.NativeAax*)b, _S4, c);
    }

    internal static NativeLayouts.NativeAtf* CreateAtfFromRa(NativeLayouts.NativeRa* b, NativeLayouts.bin* c)
    {
        long _S5 = *(long*)b;
        return bcdb((NativeLayouts.NativeAba*)b, _S5, c);
    }

    internal static NativeLayouts.NativeAtg* CreateAtgFromRb(NativeLayouts.NativeRb* b, NativeLayouts.bio* c)
    {
        long _S6 = *(long*)b;
        return bcdd((NativeLayouts.NativeAbd*)b, _S6, c);
    }

    internal static NativeLayouts.NativeAth* CreateAthFromRc(NativeLayouts.NativeRc* b, NativeLayouts.bip* c)
    {
        long _S7 = *(long*)b;
        return bcdf((NativeLayouts.NativeAbf*)b, _S7, c);
    }

    /// <summary>
    /// Returns the Record48Bytes115 pointer from bcdh; b is viewed as NativeAbh after its leading 8
    /// bytes have been read into _S8.
    /// </summary>
    internal static NativeLayouts.Record48Bytes115* CreateAtiFromRd(NativeLayouts.NativeRd* b, NativeLayouts.biq* c)
    {
        long _S8 = *(long*)b;
        return bcdh((NativeLayouts.NativeAbh*)b, _S8, c);
    }

    internal static NativeLayouts.Record56Bytes116* CreateAtjFromRe(NativeLayouts.NativeRe* b, NativeLayouts.bir* c)
    {
        long _S9 = *(long*)b;
        return bcdj((NativeLayouts.NativeAbk*)b, _S9, c);
    }

    internal static NativeLayouts.NativeAtk* CreateAtkFromRg(NativeLayouts.NativeRg* b, NativeLayouts.bis* c)
    {
        long _S10 = *(long*)b;
        return bcdl((NativeLayouts.NativeAbm*)b, _S10, c);
    }

    internal static NativeLayouts.Record56Bytes128* CreateAtlFromRh(NativeLayouts.NativeRh* b, NativeLayouts.bit* c)
    {
        long _S11 = *(long*)b;
        return bcdn((NativeLayouts.NativeAbo*)b, _S11, c);
    }

    internal static NativeLayouts.NativeAtm* CreateAtmFromRi(NativeLayouts.NativeRi* b, NativeLayouts.biu* c)
    {
        long _S12 = *(long*)b;
        return bcdp((NativeLayouts.NativeAbr*)b, _S12, c);
    }

    internal static NativeLayouts.NativeAtn* CreateAtnFromRj(NativeLayouts.NativeRj* b, NativeLayouts.biv* c)
    {
        long _S13 = *(long*)b;
        return bcdr((NativeLayouts.NativeAbv*)b, _S13, c);
    }

    internal static NativeLayouts.NativeAto* CreateAtoFromRk(NativeLayouts.NativeRk* b, NativeLayouts.biw* c)
    {
        long _S14 = *(long*)b;
        return bcdt((NativeLayouts.NativeAbx*)b, _S14, c);
    }

    internal static NativeLayouts.NativeAtp* CreateAtpFromRl(NativeLayouts.NativeRl* b, NativeLayouts.bix* c)
    {
        long _S15 = *(long*)b;
        return bcdv((NativeLayouts.NativeAbz*)b, _S15, c);
    }

    /// <summary>
    /// The Record16_077 block taken here is also the first argument type of PassThroughVtViaRn. In
    /// this helper its leading long is read and the block is viewed as NativeAcd for bcdx.
    /// </summary>
    internal static NativeLayouts.NativeAtq* CreateAtqFromRn(NativeLayouts.Record16_077* b, NativeLayouts.biy* c)
    {
        long _S16 = *(long*)b;
        return bcdx((NativeLayouts.NativeAcd*)b, _S16, c);
    }

    internal static NativeLayouts.Record48Bytes130* CreateAtrFromRo(NativeLayouts.NativeRo* b, NativeLayouts.biz* c)
    {
        long _S17 = *(long*)b;
        return bcdz((NativeLayouts.NativeAcf*)b, _S17, c);
    }

    internal static NativeLayouts.NativeAts* CreateAtsFromRp(NativeLayouts.NativeRp* b, NativeLayouts.bja* c)
    {
        long _S18 = *(long*)b;
        return bceb((NativeLayouts.NativeAch*)b, _S18, c);
    }

    internal static NativeLayouts.NativeAtt* CreateAttFromRq(NativeLayouts.NativeRq* b, NativeLayouts.bjb* c)
    {
        long _S19 = *(long*)b;
        return bced((NativeLayouts.NativeAcj*)b, _S19, c);
    }

    /// <summary>
    /// Record16_046 is read as a long and viewed as NativeAcl for bcef. The same type appears in
    /// PassThroughVtViaRr.
    /// </summary>
    internal static NativeLayouts.NativeAtu* CreateAtuFromRr(NativeLayouts.Record16_046* b, NativeLayouts.bjc* c)
    {
        long _S20 = *(long*)b;
        return bcef((NativeLayouts.NativeAcl*)b, _S20, c);
    }

    internal static NativeLayouts.NativeAtv* CreateAtvFromRs(NativeLayouts.Record16_060* b, NativeLayouts.bjd* c)
    {
        long _S21 = *(long*)b;
        return bceh((NativeLayouts.NativeAcn*)b, _S21, c);
    }

    internal static NativeLayouts.NativeAtw* CreateAtwFromRt(NativeLayouts.Record16_047* b, NativeLayouts.bje* c)
    {
        long _S22 = *(long*)b;
        return bcej((NativeLayouts.NativeAcp*)b, _S22, c);
    }

    /// <summary>
    /// Last of the Create helpers: the Record16_042 block is viewed as NativeAcq, and bcel's
    /// NativeVt result is returned. Here c is an od pointer rather than a b-prefixed layout.
    /// </summary>
    internal static NativeLayouts.NativeVb* CreateVbFromRu(NativeLayouts.Record16_042* b, NativeLayouts.od* c)
    {
        long _S23 = *(long*)b;
        return bcel((NativeLayouts.NativeAcq*)b, _S23, c);
    }

    /// <summary>
    /// Returns the element pointer unchanged, with no dereference.
    /// </summary>
    internal static CSRS.HDF.FatigueScreenElementData* IdentityFatigueScreenElementData(CSRS.HDF.FatigueScreenElementData* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Dereferences _Val once and returns the element pointer stored there. _Val itself must point
    /// at readable memory, while a null stored value comes back as null. The cast is to the type
    /// _Val already has, so it changes nothing.
    /// </summary>
    internal static CSRS.HDF.FatigueScreenElementData* ReadFatigueScreenElementPointer(CSRS.HDF.FatigueScreenElementData** _Val)
    {
        return *(CSRS.HDF.FatigueScreenElementData**)_Val;
    }

    /// <summary>
    /// Triple-pointer identity helpers run from here to IdentityAnn. No level of indirection is
    /// followed, so any value, including null, is returned exactly as passed.
    /// </summary>
    internal static NativeLayouts.akk*** IdentityAkk(NativeLayouts.akk*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.ako*** IdentityAko(NativeLayouts.ako*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.aks*** IdentityAks(NativeLayouts.aks*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.akw*** IdentityAkw(NativeLayouts.akw*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.ala*** IdentityAla(NativeLayouts.ala*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.ale*** IdentityAle(NativeLayouts.ale*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.ali*** IdentityAli(NativeLayouts.ali*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.alm*** IdentityAlm(NativeLayouts.alm*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.alq*** IdentityAlq(NativeLayouts.alq*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.alu*** IdentityAlu(NativeLayouts.alu*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.aly*** IdentityAly(NativeLayouts.aly*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.amc*** IdentityAmc(NativeLayouts.amc*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.amg*** IdentityAmg(NativeLayouts.amg*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.amk*** IdentityAmk(NativeLayouts.amk*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.amo*** IdentityAmo(NativeLayouts.amo*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.ams*** IdentityAms(NativeLayouts.ams*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.amw*** IdentityAmw(NativeLayouts.amw*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.ana*** IdentityAna(NativeLayouts.ana*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.anf*** IdentityAnf(NativeLayouts.anf*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.anj*** IdentityAnj(NativeLayouts.anj*** _Arg)
    {
        return _Arg;
    }
    
    internal static NativeLayouts.ann*** IdentityAnn(NativeLayouts.ann*** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Frees the block at _Ptr through the sized delete with the constant 80 as its size, whatever
    /// _Ptr points at. _Al is not read, and a null _Ptr is handed on to delete as is.
    /// </summary>
    internal static void DeallocateBnx80(NativeLayouts.HandleBgg* _Al, NativeLayouts.HandleBnx* _Ptr)
    {
        void* @this;
        ulong _Count = 80UL;
        
        @this = _Ptr;
        delete(@this, 80UL);
    }
    
    /// <summary>
    /// Same as DeallocateBnx80, but the constant size passed to delete is 56 and the allocator
    /// argument is a HandleBgi pointer.
    /// </summary>
    internal static void DeallocateBny56(NativeLayouts.HandleBgi* _Al, NativeLayouts.HandleBny* _Ptr)
    {
        void* @this;
        ulong _Count = 56UL;
        
        @this = _Ptr;
        delete(@this, 56UL);
    }

    /// <summary>
    /// Identity helpers for the SixteenByteBlock layouts, through IdentityBmt. Each returns its
    /// pointer without reading the 16 bytes behind it.
    /// </summary>
    internal static NativeLayouts.SixteenByteBlock37* IdentityBmb(NativeLayouts.SixteenByteBlock37* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock09* IdentityBmd(NativeLayouts.SixteenByteBlock09* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock08* IdentityBmf(NativeLayouts.SixteenByteBlock08* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock13* IdentityBmh(NativeLayouts.SixteenByteBlock13* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock15* IdentityBmj(NativeLayouts.SixteenByteBlock15* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock14* IdentityBml(NativeLayouts.SixteenByteBlock14* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock10* IdentityBmn(NativeLayouts.SixteenByteBlock10* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock21* IdentityBmp(NativeLayouts.SixteenByteBlock21* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock11* IdentityBmr(NativeLayouts.SixteenByteBlock11* _Val)
    {
        return _Val;
    }
    
    internal static NativeLayouts.SixteenByteBlock17* IdentityBmt(NativeLayouts.SixteenByteBlock17* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// The body is empty, so the range between _First and _Last is never visited. Any pair, equal
    /// or null, returns without effect.
    /// </summary>
    internal static void ClearBnlRange(NativeLayouts.bnl* _First, NativeLayouts.bnl* _Last)
    {
    }

    /// <summary>
    /// Passes _Ptr to the sized delete with the constant 32; the bnm allocator pointer is not read.
    /// </summary>
    internal static void DeallocateBou32(NativeLayouts.bnm* _Al, NativeLayouts.bou* _Ptr)
    {
        void* @this;
        ulong _Count = 32UL;
        
        @this = _Ptr;
        delete(@this, 32UL);
    }

    /// <summary>
    /// Empty body: the FlatVol range and the bnn allocator are both left untouched.
    /// </summary>
    internal static void ClearFlatVolRange(TORNENO.RuleEngine.Pressure.PressureCal.FlatVol* _First, TORNENO.RuleEngine.Pressure.PressureCal.FlatVol* _Last, NativeLayouts.bnn* _Al)
    {
    }

    /// <summary>
    /// Empty body, like ClearFlatVolRange; neither the KnuckleVol range nor the bno allocator is
    /// read.
    /// </summary>
    internal static void ClearKnuckleVolRange(TORNENO.RuleEngine.Pressure.PressureCal.KnuckleVol* _First, TORNENO.RuleEngine.Pressure.PressureCal.KnuckleVol* _Last, NativeLayouts.bno* _Al)
    {
    }

    /// <summary>
    /// Reads b's first 8 bytes as an unsigned value into _Bytes and passes it to aubo only when it
    /// is non-zero, so a zero leading field skips the call. b itself is not written, so the stored
    /// value remains after the call.
    /// </summary>
    internal static void FreeBov(NativeLayouts.bov* b)
    {
        ulong _Bytes = (ulong)*(long*)b;
        if (_Bytes != 0UL)
        {
            aubo(_Bytes);
        }
    }
    
    /// <summary>
    /// Same zero check as FreeBov, forwarding a non-zero leading field to aubl.
    /// </summary>
    internal static void FreeBow(NativeLayouts.bow* b)
    {
        ulong _Bytes = (ulong)*(long*)b;
        if (_Bytes != 0UL)
        {
            aubl(_Bytes);
        }
    }

    /// <summary>
    /// Same zero check again, forwarding to ayof.
    /// </summary>
    internal static void FreeBpv(NativeLayouts.bpv* b)
    {
        ulong _Bytes = (ulong)*(long*)b;
        if (_Bytes != 0UL)
        {
            ayof(_Bytes);
        }
    }
    
    /// <summary>
    /// A capacity above 576460752303423487, which is 2^59 − 1, makes this call ayoe before ayog is
    /// reached. Within the limit, b and the capacity go straight to ayog. For example, 1000 skips
    /// ayoe, while 2^59 triggers it.
    /// </summary>
    internal static void ReserveAwe(NativeLayouts.awe* b, ulong _Newcapacity)
    {
        if (_Newcapacity > 576460752303423487UL)
        {
            ayoe();
        }
        
        ayog(b, _Newcapacity);
    }
    
    /// <summary>
    /// Returns c and never reads b. All PassThrough helpers down to PassThroughVtViaRu share this
    /// body; only b's type and the name differ, and c comes back unchanged.
    /// </summary>
    internal static NativeLayouts.NativeAaq* PassThroughAaqViaQw(NativeLayouts.NativeQw* b, NativeLayouts.NativeAaq* c)
    {
        return c;
    }
    
    internal static NativeLayouts.NativeAat* PassThroughAatViaQx(NativeLayouts.NativeQx* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }
    
    internal static NativeLayouts.NativeAat* PassThroughAatViaQy(NativeLayouts.NativeQy* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }
    
    internal static NativeLayouts.NativeAay* PassThroughAayViaQz(NativeLayouts.NativeQz* b, NativeLayouts.NativeAay* c)
    {
        return c;
    }
    
    internal static NativeLayouts.NativeAbb* PassThroughAbbViaRa(NativeLayouts.NativeRa* b, NativeLayouts.NativeAbb* c)
    {
        return c;
    }
    
    internal static NativeLayouts.NativeAaq* PassThroughAaqViaRb(NativeLayouts.NativeRb* b, NativeLayouts.NativeAaq* c)
    {
        return c;
    }
    
    internal static NativeLayouts.NativeAaq* PassThroughAaqViaRc(NativeLayouts.NativeRc* b, NativeLayouts.NativeAaq* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAbi* PassThroughAbiViaRd(NativeLayouts.NativeRd* b, NativeLayouts.NativeAbi* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAbi* PassThroughAbiViaRe(NativeLayouts.NativeRe* b, NativeLayouts.NativeAbi* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAat* PassThroughAatViaRg(NativeLayouts.NativeRg* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAbp* PassThroughAbpViaRh(NativeLayouts.NativeRh* b, NativeLayouts.NativeAbp* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAbt* PassThroughAbtViaRi(NativeLayouts.NativeRi* b, NativeLayouts.NativeAbt* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAat* PassThroughAatViaRj(NativeLayouts.NativeRj* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAat* PassThroughAatViaRk(NativeLayouts.NativeRk* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAat* PassThroughAatViaRl(NativeLayouts.NativeRl* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }

    /// <summary>
    /// The Vt pass-throughs take Record16 layouts as b. Record16_077, _046, _060, _047 and _042 are
    /// the same types the Create helpers read their leading long from.
    /// </summary>
    internal static NativeLayouts.NativeVt* PassThroughVtViaRm(NativeLayouts.Record16_075* b, NativeLayouts.NativeVt* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeVt* PassThroughVtViaRn(NativeLayouts.Record16_077* b, NativeLayouts.NativeVt* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAat* PassThroughAatViaRo(NativeLayouts.NativeRo* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAat* PassThroughAatViaRp(NativeLayouts.NativeRp* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeAat* PassThroughAatViaRq(NativeLayouts.NativeRq* b, NativeLayouts.NativeAat* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeVt* PassThroughVtViaRr(NativeLayouts.Record16_046* b, NativeLayouts.NativeVt* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeVt* PassThroughVtViaRs(NativeLayouts.Record16_060* b, NativeLayouts.NativeVt* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeVt* PassThroughVtViaRt(NativeLayouts.Record16_047* b, NativeLayouts.NativeVt* c)
    {
        return c;
    }

    internal static NativeLayouts.NativeVt* PassThroughVtViaRu(NativeLayouts.Record16_042* b, NativeLayouts.NativeVt* c)
    {
        return c;
    }

    internal static NativeLayouts.ArrayCell* AllocateAzbArray(NativeLayouts.AllocatorRef* b, ulong _Count)
    {
        if (_Count > 192153584101141162UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 96UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.ArrayCell*)@this;
    }
    
    internal static NativeLayouts.HandleAzc* AllocateAzcArray(NativeLayouts.acy* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzc*)@this;
    }
    
    internal static NativeLayouts.HandleAzd* AllocateAzdArray(NativeLayouts.adc* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzd*)@this;
    }
    
    internal static NativeLayouts.HandleAze* AllocateAzeArray(NativeLayouts.adh* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAze*)@this;
    }
    
    internal static NativeLayouts.HandleAzf* AllocateAzfArray(NativeLayouts.adl* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzf*)@this;
    }
    
    internal static NativeLayouts.HandleAzg* AllocateAzgArray(NativeLayouts.adp* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzg*)@this;
    }
    
    internal static NativeLayouts.HandleAzh* AllocateAzhArray(NativeLayouts.adt* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzh*)@this;
    }
    
    internal static NativeLayouts.HandleAzi* AllocateAziArray(NativeLayouts.adx* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzi*)@this;
    }
    
    internal static NativeLayouts.HandleAzj* AllocateAzjArray(NativeLayouts.aeb* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzj*)@this;
    }
    
    internal static NativeLayouts.HandleAzk* AllocateAzkArray(NativeLayouts.aef* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzk*)@this;
    }
    
    internal static NativeLayouts.HandleAzl* AllocateAzlArray(NativeLayouts.aej* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzl*)@this;
    }
    
    internal static NativeLayouts.HandleAzm* AllocateAzmArray(NativeLayouts.aen* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzm*)@this;
    }
    
    internal static NativeLayouts.HandleAzn* AllocateAznArray(NativeLayouts.aer* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzn*)@this;
    }
    
    internal static NativeLayouts.HandleAzo* AllocateAzoArray(NativeLayouts.aev* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzo*)@this;
    }
    
    internal static NativeLayouts.HandleAzp* AllocateAzpArray(NativeLayouts.aez* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzp*)@this;
    }
    
    internal static NativeLayouts.HandleAzq* AllocateAzqArray(NativeLayouts.afd* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzq*)@this;
    }
    
    internal static NativeLayouts.HandleAzr* AllocateAzrArray(NativeLayouts.afh* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzr*)@this;
    }
    
    internal static NativeLayouts.HandleAzs* AllocateAzsArray(NativeLayouts.afl* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzs*)@this;
    }
    
    internal static NativeLayouts.HandleAzt* AllocateAztArray(NativeLayouts.afp* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzt*)@this;
    }
    
    /// <summary>
    /// The aft type appears here as the unread first argument. It is the same layout StoreTlFromAft
    /// views its record as before calling bbrp.
    /// </summary>
    internal static NativeLayouts.HandleAzu* AllocateAzuArray(NativeLayouts.aft* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzu*)@this;
    }
    
    /// <summary>
    /// Last 72-byte allocator; afx is the layout StoreToFromAfx uses for bbrq, but here b is not
    /// read.
    /// </summary>
    internal static NativeLayouts.HandleAzv* AllocateAzvArray(NativeLayouts.afx* b, ulong _Count)
    {
        if (_Count > 256204778801521550UL)
        {
            asrr();
        }
        
        ulong _Bytes = _Count * 72UL;
        void* @this;
        if (_Bytes >= 4096UL)
        {
            @this = axnr(_Bytes);
        }
        else if (_Bytes != 0UL)
        {
            @this = @new(_Bytes);
        }
        else
        {
            @this = null;
        }
        
        return (NativeLayouts.HandleAzv*)@this;
    }

    /// <summary>
    /// A capacity above 2305843009213693951, which is 2^61 − 1, calls awlq first; awlr then
    /// receives b and the capacity. For example, 16 goes straight to awlr.
    /// </summary>
    internal static void ReserveUo(NativeLayouts.SizedNativeBlock22* b, ulong _Newcapacity)
    {
        if (_Newcapacity > 2305843009213693951UL)
        {
            awlq();
        }
        
        awlr(b, _Newcapacity);
    }
    
    /// <summary>
    /// Limit here is 4611686018427387903, which is 2^62 − 1. Larger values reach aubn before ayqv,
    /// and smaller ones go directly to ayqv.
    /// </summary>
    internal static void ReserveUp(NativeLayouts.SizedNativeBlock24* b, ulong _Newcapacity)
    {
        if (_Newcapacity > 4611686018427387903UL)
        {
            aubn();
        }
        
        ayqv(b, _Newcapacity);
    }
    
    /// <summary>
    /// Returns b; _Al is ignored.
    /// </summary>
    internal static NativeLayouts.ahe* IdentityAhe(NativeLayouts.ahe* b, NativeLayouts.ahe* _Al)
    {
        return b;
    }
    
    /// <summary>
    /// Same body as IdentityAhe, with the second pointer unread.
    /// </summary>
    [SpecialName]
    internal static NativeLayouts.ahe* IdentityAheCopy(NativeLayouts.ahe* b, NativeLayouts.ahe* A_0)
    {
        return b;
    }

    /// <summary>
    /// Empty range helpers run from here to ClearBfkRange. None of them reads _First or _Last, so
    /// any range, even an empty or null one, returns immediately.
    /// </summary>
    internal static void ClearBgeRange(NativeLayouts.Block24Item25* _First, NativeLayouts.Block24Item25* _Last)
    {
    }

    internal static void ClearBgdRange(NativeLayouts.Block24Item26* _First, NativeLayouts.Block24Item26* _Last)
    {
    }

    internal static void ClearBgcRange(NativeLayouts.Block24Item29* _First, NativeLayouts.Block24Item29* _Last)
    {
    }

    internal static void ClearBgbRange(NativeLayouts.Block24Item30* _First, NativeLayouts.Block24Item30* _Last)
    {
    }

    internal static void ClearBgaRange(NativeLayouts.Block24Item27* _First, NativeLayouts.Block24Item27* _Last)
    {
    }

    internal static void ClearBfzRange(NativeLayouts.Block24Item32* _First, NativeLayouts.Block24Item32* _Last)
    {
    }

    internal static void ClearBfyRange(NativeLayouts.Block24Item28* _First, NativeLayouts.Block24Item28* _Last)
    {
    }

    internal static void ClearBfxRange(NativeLayouts.Block24Item37* _First, NativeLayouts.Block24Item37* _Last)
    {
    }

    internal static void ClearBfwRange(NativeLayouts.Block24Item36* _First, NativeLayouts.Block24Item36* _Last)
    {
    }

    internal static void ClearBfvRange(NativeLayouts.Block24Item35* _First, NativeLayouts.Block24Item35* _Last)
    {
    }

    internal static void ClearBfuRange(NativeLayouts.Block24Item38* _First, NativeLayouts.Block24Item38* _Last)
    {
    }

    internal static void ClearBftRange(NativeLayouts.Block24Item42* _First, NativeLayouts.Block24Item42* _Last)
    {
    }

    internal static void ClearBfsRange(NativeLayouts.Block24Item41* _First, NativeLayouts.Block24Item41* _Last)
    {
    }

    internal static void ClearBfrRange(NativeLayouts.Block24Item40* _First, NativeLayouts.Block24Item40* _Last)
    {
    }

    internal static void ClearBfqRange(NativeLayouts.Block24Item43* _First, NativeLayouts.Block24Item43* _Last)
    {
    }

    internal static void ClearBfpRange(NativeLayouts.Block24Item46* _First, NativeLayouts.Block24Item46* _Last)
    {
    }

    internal static void ClearBfoRange(NativeLayouts.Block24Item45* _First, NativeLayouts.Block24Item45* _Last)
    {
    }

    internal static void ClearBfnRange(NativeLayouts.Block24Item34* _First, NativeLayouts.Block24Item34* _Last)
    {
    }

    internal static void ClearBfmRange(NativeLayouts.Block24Item39* _First, NativeLayouts.Block24Item39* _Last)
    {
    }

    internal static void ClearBflRange(NativeLayouts.Block24Item33* _First, NativeLayouts.Block24Item33* _Last)
    {
    }

    internal static void ClearBfkRange(NativeLayouts.Block24Item24* _First, NativeLayouts.Block24Item24* _Last)
    {
    }

    /// <summary>
    /// Returns the NativeAyw pointer as passed. ReadTupleValue is the helper that actually reads
    /// its first 8 bytes.
    /// </summary>
    internal static NativeLayouts.NativeAyw* IdentityAyw2(NativeLayouts.NativeAyw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer stored at b into the slot at _Obj; the aog it refers to is not touched.
    /// Afterwards both slots refer to the same object, and both slots must be valid memory because
    /// each is dereferenced.
    /// </summary>
    internal static void CopyAogPointer(NativeLayouts.aog** _Obj, NativeLayouts.aog** b)
    {
        *(NativeLayouts.aog**)_Obj = *(NativeLayouts.aog**)b;
    }
    
    /// <summary>
    /// Same slot-to-slot pointer copy for aoi; the pointed-to object is neither read nor copied.
    /// </summary>
    internal static void CopyAoiPointer(NativeLayouts.aoi** _Obj, NativeLayouts.aoi** b)
    {
        *(NativeLayouts.aoi**)_Obj = *(NativeLayouts.aoi**)b;
    }
    
    internal static void CopyAomPointer(NativeLayouts.aom** _Obj, NativeLayouts.aom** b)
    {
        *(NativeLayouts.aom**)_Obj = *(NativeLayouts.aom**)b;
    }
    
    internal static void CopyAooPointer(NativeLayouts.aoo** _Obj, NativeLayouts.aoo** b)
    {
        *(NativeLayouts.aoo**)_Obj = *(NativeLayouts.aoo**)b;
    }
    
    internal static void CopyApePointer(NativeLayouts.ape** _Obj, NativeLayouts.ape** b)
    {
        *(NativeLayouts.ape**)_Obj = *(NativeLayouts.ape**)b;
    }
    
    /// <summary>
    /// Last pointer copy: the apg address in b's slot overwrites the one in _Obj's slot.
    /// </summary>
    internal static void CopyApgPointer(NativeLayouts.apg** _Obj, NativeLayouts.apg** b)
    {
        *(NativeLayouts.apg**)_Obj = *(NativeLayouts.apg**)b;
    }

}
