using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CSRS.DAC;
using TORNENO.RuleEngine.Balance;
using TORNENO.RuleEngine.Pressure;
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngine.RuleEngineData;
using NativeLayouts;
using boost.assign_detail;

internal partial class Module1
{
	/// <summary>
	/// Returns _Where unchanged and reads neither _Size nor _Tag, so no memory is obtained here;
	/// the buffer at _Where must already be large enough for whatever the caller builds in it.
	/// </summary>
	internal unsafe static void* PlacementNew(ulong _Size, void* _Where, be.__clr_placement_new_t _Tag)
	{
		return _Where;
	}

	/// <summary>
	/// Gives 9223372036854775807, the largest value a signed 64-bit long can hold.
	/// </summary>
	internal static long GetMaxSignedValue()
	{
		return long.MaxValue;
	}

	/// <summary>
	/// Works like PlacementNew but has no tag argument: the result is always _Where itself, and
	/// _Size is never read.
	/// </summary>
	internal unsafe static void* PlacementNewAt(ulong _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Forwards _This to __ExceptionPtrDestroy with no checks of its own, so a null _This reaches
	/// that call as it is.
	/// </summary>
	internal unsafe static void DestroyExceptionPtr(exception_ptr* _This)
	{
		__ExceptionPtrDestroy(_This);
	}

	/// <summary>
	/// Lets __ExceptionPtrCopy fill _This from _Rhs, then returns _This so that assignments can be
	/// chained, as in a = b = c.
	/// </summary>
	[SpecialName]
	internal unsafe static exception_ptr* CopyAssignExceptionPtr(exception_ptr* _This, exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(_This, _Rhs);
		return _This;
	}

	internal unsafe static void* AllocateBytes(ulong _Bytes)
	{
		return @new(_Bytes);
	}

	internal unsafe static void ResetContainerBase(_Container_base0* _This)
	{
	}

	internal unsafe static void MoveContainerBase(_Container_base0* _This, _Container_base0* _Right)
	{
	}

	internal unsafe static void InitContainerAllocator(_Container_base0* _This, _Fake_allocator* _Allocator)
	{
	}

	internal unsafe static void InitIteratorBase(_Iterator_base0* _This, void* _Parent)
	{
	}

	/// <summary>
	/// Copies only the first 8 bytes of _Right into _This, so the iterator takes over whatever that
	/// leading field held in the source; any later bytes keep their old values.
	/// </summary>
	internal unsafe static _Iterator_base12* CopyAssignIteratorBase12(_Iterator_base12* _This, _Iterator_base12* _Right)
	{
		*(long*)_This = *(long*)_Right;
		return _This;
	}

	/// <summary>
	/// Stores the container's first 8-byte field in the iterator's first field; a null container
	/// gives 0 instead, so the code never reads through a null pointer.
	/// </summary>
	internal unsafe static void BindIteratorToContainer(_Iterator_base12* _This, _Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(long*)_This = *(long*)_Parent;
		}
		else
		{
			*(long*)_This = 0L;
		}
	}

	internal unsafe static void ResetContainerBase12(_Container_base12* _This)
	{
	}

	internal unsafe static _Fake_proxy_ptr_impl* InitProxyPtrImpl(_Fake_proxy_ptr_impl* _This, _Fake_allocator* _Allocator, _Container_base0* _Container)
	{
		return _This;
	}

	internal unsafe static void ResetProxyPtrImpl(_Fake_proxy_ptr_impl* _This)
	{
	}

	/// <summary>
	/// Zeroes the first 8 bytes of the proxy pointer, which drops the link that field held.
	/// </summary>
	internal unsafe static void NullifyContainerProxyPtr(_Basic_container_proxy_ptr12* _This)
	{
		*(long*)_This = 0L;
	}

	/// <summary>
	/// Returns _This without reading _Right, so this assignment leaves the destination's contents
	/// as they were.
	/// </summary>
	[SpecialName]
	internal unsafe static ix* CopyAssignIx(ix* _This, ix* _Right)
	{
		return _This;
	}

	/// <summary>
	/// Subtracts one before calling bzvy and adds one to its result. In the default unchecked
	/// context, _Value = 0 wraps to 18446744073709551615, so zero reaches bzvy as the largest
	/// ulong, not as a negative number; for _Value = 1, bzvy receives 0.
	/// </summary>
	internal static uint CountBitsRequired(ulong _Value)
	{
		return bzvy(_Value - 1uL) + 1u;
	}

	/// <summary>
	/// Passes the destination and the source to asrc with the same length, 896 bytes, for both
	/// sides, so the record is handled as one block. If the size of the LoadStDataD layout changes,
	/// this number must change to match. Returns _This for chaining.
	/// </summary>
	[SpecialName]
	internal unsafe static LoadStDataD* CopyAssignLoadStDataD(LoadStDataD* _This, LoadStDataD* other)
	{
		asrc(_This, 896uL, other, 896uL);
		return _This;
	}

	/// <summary>
	/// Same pattern as the LoadStDataD assignment, with a 68-byte length given for both the
	/// destination and the source.
	/// </summary>
	[SpecialName]
	internal unsafe static LoadStData* CopyAssignLoadStData(LoadStData* _This, LoadStData* other)
	{
		asrc(_This, 68uL, other, 68uL);
		return _This;
	}

	/// <summary>
	/// Same pattern, with 396 bytes for both sides of the LoadStDataDetail record.
	/// </summary>
	[SpecialName]
	internal unsafe static LoadStDataDetail* CopyAssignLoadStDataDetail(LoadStDataDetail* _This, LoadStDataDetail* other)
	{
		asrc(_This, 396uL, other, 396uL);
		return _This;
	}

	/// <summary>
	/// Same pattern with a 4-byte length, so the whole record is handed over as one 4-byte block.
	/// </summary>
	[SpecialName]
	internal unsafe static AvgData* CopyAssignAvgData(AvgData* _This, AvgData* other)
	{
		asrc(_This, 4uL, other, 4uL);
		return _This;
	}

	/// <summary>
	/// Writes val as a 32-bit int at the start of the record; GetBalLcsValue reads the same four
	/// bytes back.
	/// </summary>
	internal unsafe static void SetBalLcsValue(BalanceRecord* _This, int val)
	{
		*(int*)_This = val;
	}

	internal unsafe static int GetBalLcsValue(BalanceRecord* _This)
	{
		return *(int*)_This;
	}

	/// <summary>
	/// Stores the enum as its int value in the first four bytes. Any ShipType member, or any int
	/// cast to ShipType, is written without a range check.
	/// </summary>
	internal unsafe static void SetBalDataShipType(BalData* _This, BalData.ShipType val)
	{
		*(int*)_This = (int)val;
	}

	/// <summary>
	/// Returns _This without reading _Right, so nothing is carried across.
	/// </summary>
	internal unsafe static RuleEngineExceptionInterface* AssignRuleEngineExceptionInterface(RuleEngineExceptionInterface* _This, RuleEngineExceptionInterface* _Right)
	{
		return _This;
	}

	/// <summary>
	/// Calls DeleteBaseDataModel with flag 1, so bzwj cleans up the object and its 16 bytes are
	/// then handed to delete.
	/// </summary>
	internal unsafe static void ResetBaseDataModel(BaseDataModel* _This)
	{
		DeleteBaseDataModel(_This, 1u);
	}

	/// <summary>
	/// Always runs bzwj on the object first, then frees its 16 bytes only when bit 0 of _Flags is
	/// set. With _Flags = 1 or 3 the memory is freed; with 0 or 2 only bzwj runs and the caller
	/// keeps the storage. The returned pointer is _This itself, which no longer points to live
	/// memory once bit 0 was set.
	/// </summary>
	internal unsafe static void* DeleteBaseDataModel(BaseDataModel* _This, uint _Flags)
	{
		bzwj(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 16uL);
		}
		return _This;
	}

	/// <summary>
	/// Forwards to DeleteCsrsFrame with flag 1, so the 32-byte object is both cleaned up and freed.
	/// </summary>
	internal unsafe static void ResetCsrsFrame(CsrsFrame* _This)
	{
		DeleteCsrsFrame(_This, 1u);
	}

	/// <summary>
	/// Same two-step pattern as DeleteBaseDataModel: bzwk always runs, and the 32-byte block goes
	/// to delete only when bit 0 of _Flags is set.
	/// </summary>
	internal unsafe static void* DeleteCsrsFrame(CsrsFrame* _This, uint _Flags)
	{
		bzwk(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 32uL);
		}
		return _This;
	}

	/// <summary>
	/// Forwards to DeleteBoundaryElement with flag 1, so the object is freed after its cleanup.
	/// </summary>
	internal unsafe static void ResetBoundaryElement(BoundaryElement* _This)
	{
		DeleteBoundaryElement(_This, 1u);
	}

	/// <summary>
	/// Always runs bzwm first; the 32-byte block is handed to delete only for flag values with bit
	/// 0 set.
	/// </summary>
	internal unsafe static void* DeleteBoundaryElement(BoundaryElement* _This, uint _Flags)
	{
		bzwm(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 32uL);
		}
		return _This;
	}

	/// <summary>
	/// Stores val as a float in the first four bytes of the point; GetShellEdgeValue reads the same
	/// bytes back.
	/// </summary>
	internal unsafe static void SetShellEdgeValue(ShellEdgePt* _This, float val)
	{
		*(float*)_This = val;
	}

	internal unsafe static float GetShellEdgeValue(ShellEdgePt* _This)
	{
		return *(float*)_This;
	}

	/// <summary>
	/// Runs bzwl first, then frees the 72-byte block when bit 0 of _Flags is set.
	/// </summary>
	internal unsafe static void* DeleteBulkhead(Bulkhead* _This, uint _Flags)
	{
		bzwl(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 72uL);
		}
		return _This;
	}

	/// <summary>
	/// Each ResetAssignDetail method reinterprets _This as one other record type and passes it to a
	/// single helper. Keep each pairing of record type and helper as written, because the cast
	/// decides which layout the helper sees.
	/// </summary>
	internal unsafe static void ResetAssignDetailJi(ji* _This)
	{
		atpb((tn*)_This);
	}

	/// <summary>
	/// Each ReleaseStd method passes the same address twice, under two different types, to one
	/// helper, so the helper receives one object typed two ways.
	/// </summary>
	internal unsafe static void ReleaseStdJj(NativeLayout92* _This)
	{
		avgw((Block16Long023*)_This, (afx*)_This);
	}

	internal unsafe static void ResetAssignDetailJk(jk* _This)
	{
		atoz((tk*)_This);
	}

	internal unsafe static void ReleaseStdJl(NativeLayout93* _This)
	{
		avgu((Block16Long024*)_This, (aft*)_This);
	}

	internal unsafe static void ResetAssignDetailJm(jm* _This)
	{
		atox((th*)_This);
	}

	internal unsafe static void ReleaseStdJn(NativeLayout96* _This)
	{
		avgs((Block16Long027*)_This, (afp*)_This);
	}

	internal unsafe static void ResetAssignDetailJo(jo* _This)
	{
		atov((te*)_This);
	}

	internal unsafe static void ReleaseStdJp(NativeLayout97* _This)
	{
		avgq((Block16Long028*)_This, (afl*)_This);
	}

	internal unsafe static void ResetAssignDetailJq(jq* _This)
	{
		atot((tb*)_This);
	}

	internal unsafe static void ReleaseStdJr(NativeLayout94* _This)
	{
		avgo((Block16Long025*)_This, (afh*)_This);
	}

	internal unsafe static void ResetAssignDetailJs(js* _This)
	{
		ator((sz*)_This);
	}

	internal unsafe static void ReleaseStdJt(NativeLayout99* _This)
	{
		avgm((Block16Long030*)_This, (afd*)_This);
	}

	internal unsafe static void ResetAssignDetailJu(ju* _This)
	{
		atop((sx*)_This);
	}

	internal unsafe static void ReleaseStdJv(NativeLayout95* _This)
	{
		avgk((Block16Long026*)_This, (aez*)_This);
	}

	internal unsafe static void ResetAssignDetailJw(AssignRecord40_02* _This)
	{
		aton((sv*)_This);
	}

	internal unsafe static void ReleaseStdJx(NativeLayout104* _This)
	{
		avgi((Block16Long035*)_This, (aev*)_This);
	}

	internal unsafe static void ResetAssignDetailJy(AssignRecord40_01* _This)
	{
		atol((st*)_This);
	}

	internal unsafe static void ReleaseStdJz(NativeLayout103* _This)
	{
		avgg((Block16Long034*)_This, (aer*)_This);
	}

	internal unsafe static void ResetAssignDetailKa(ka* _This)
	{
		atoj((sr*)_This);
	}

	internal unsafe static void ReleaseStdKb(NativeLayout102* _This)
	{
		avge((Block16Long033*)_This, (aen*)_This);
	}

	internal unsafe static void ResetAssignDetailKc(AssignRecord40_03* _This)
	{
		atoh((sp*)_This);
	}

	internal unsafe static void ReleaseStdKd(NativeLayout105* _This)
	{
		avgc((Block16Long036*)_This, (aej*)_This);
	}

	internal unsafe static void ResetAssignDetailKe(AssignRecord40_07* _This)
	{
		atof((sn*)_This);
	}

	internal unsafe static void ReleaseStdKf(NativeLayout109* _This)
	{
		avga((Block16Long040*)_This, (aef*)_This);
	}

	internal unsafe static void ResetAssignDetailKg(AssignRecord40_06* _This)
	{
		atod((sl*)_This);
	}

	internal unsafe static void ReleaseStdKh(NativeLayout108* _This)
	{
		avfy((Block16Long039*)_This, (aeb*)_This);
	}

	internal unsafe static void ResetAssignDetailKi(AssignRecord40_05* _This)
	{
		atob((sj*)_This);
	}

	internal unsafe static void ReleaseStdKj(NativeLayout107* _This)
	{
		avfw((Block16Long038*)_This, (adx*)_This);
	}

	internal unsafe static void ResetAssignDetailKk(AssignRecord40_08* _This)
	{
		atnz((sh*)_This);
	}

	internal unsafe static void ReleaseStdKl(NativeLayout110* _This)
	{
		avfu((Block16Long041*)_This, (adt*)_This);
	}

	internal unsafe static void ResetAssignDetailKm(AssignRecord40_11* _This)
	{
		atnx((sf*)_This);
	}

	internal unsafe static void ReleaseStdKn(NativeLayout113* _This)
	{
		avfs((Block16Long044*)_This, (adp*)_This);
	}

	internal unsafe static void ResetAssignDetailKo(AssignRecord40_10* _This)
	{
		atnv((sd*)_This);
	}

	internal unsafe static void ReleaseStdKp(NativeLayout112* _This)
	{
		avfq((Block16Long043*)_This, (adl*)_This);
	}

	internal unsafe static void ResetAssignDetailKq(kq* _This)
	{
		atnt((sb*)_This);
	}

	internal unsafe static void ReleaseStdKs(NativeLayout101* _This)
	{
		avfo((Block16Long032*)_This, (adh*)_This);
	}

	internal unsafe static void ResetAssignDetailKt(AssignRecord40_04* _This)
	{
		atnr((rz*)_This);
	}

	internal unsafe static void ReleaseStdKu(NativeLayout106* _This)
	{
		avfm((Block16Long037*)_This, (adc*)_This);
	}

	internal unsafe static void ResetAssignDetailKv(kv* _This)
	{
		atnp((rx*)_This);
	}

	internal unsafe static void ReleaseStdKw(NativeLayout100* _This)
	{
		avfk((Block16Long031*)_This, (acy*)_This);
	}

	internal unsafe static void ResetAssignDetailKx(kx* _This)
	{
		atnn((rv*)_This);
	}

	internal unsafe static void ReleaseStdKy(NativeLayout116* _This)
	{
		avfi((Block16Long047*)_This, (AllocatorRef*)_This);
	}

	internal unsafe static void ReleaseStdKz(kz* _This)
	{
		avfe((SixteenByteBlock93*)_This, (NativeAcq*)_This);
	}

	internal unsafe static void ReleaseStdLa(NativeLayout52* _This)
	{
		avfb((SixteenByteBlock97*)_This, (NativeAcp*)_This);
	}

	internal unsafe static void ReleaseStdLb(NativeLayout65* _This)
	{
		avfa((SixteenByteBlock110*)_This, (NativeAcn*)_This);
	}

	internal unsafe static void ReleaseStdLc(NativeLayout51* _This)
	{
		avez((SixteenByteBlock96*)_This, (NativeAcl*)_This);
	}

	internal unsafe static void ReleaseStdLe(le* _This)
	{
		avey((SixteenByteBlock22*)_This, (NativeAcj*)_This);
	}

	internal unsafe static void ReleaseStdLf(lf* _This)
	{
		avex((SixteenByteBlock20*)_This, (NativeAch*)_This);
	}

	internal unsafe static void ReleaseStdLg(lg* _This)
	{
		avew((SixteenByteBlock18*)_This, (NativeAcf*)_This);
	}

	internal unsafe static void ReleaseStdLh(NativeLayout81* _This)
	{
		avev((Block16Long011*)_This, (NativeAcd*)_This);
	}

	internal unsafe static void ReleaseStdLi(li* _This)
	{
		aveu((Block16Long009*)_This, (acb*)_This);
	}

	internal unsafe static void ReleaseStdLj(lj* _This)
	{
		avet((SixteenByteBlock25*)_This, (NativeAbz*)_This);
	}

	internal unsafe static void ReleaseStdLk(lk* _This)
	{
		aves((SixteenByteBlock27*)_This, (NativeAbx*)_This);
	}

	internal unsafe static void ReleaseStdLl(ll* _This)
	{
		aver((SixteenByteBlock26*)_This, (NativeAbv*)_This);
	}

	internal unsafe static void ReleaseStdLm(lm* _This)
	{
		aveq((SixteenByteBlock33*)_This, (NativeAbr*)_This);
	}

	internal unsafe static void ReleaseStdLn(ln* _This)
	{
		avep((SixteenByteBlock16*)_This, (NativeAbo*)_This);
	}

	internal unsafe static void ReleaseStdLo(lo* _This)
	{
		aveo((SixteenByteBlock23*)_This, (NativeAbm*)_This);
	}

	internal unsafe static void ReleaseStdLq(lq* _This)
	{
		aven((SixteenByteBlock04*)_This, (NativeAbk*)_This);
	}

	internal unsafe static void ReleaseStdLr(lr* _This)
	{
		avem((SixteenByteBlock03*)_This, (NativeAbh*)_This);
	}

	internal unsafe static void ReleaseStdLs(ls* _This)
	{
		avel((SixteenByteBlock29*)_This, (NativeAbf*)_This);
	}

	internal unsafe static void ReleaseStdLt(lt* _This)
	{
		avek((SixteenByteBlock28*)_This, (NativeAbd*)_This);
	}

	internal unsafe static void ReleaseStdLu(lu* _This)
	{
		avej((SixteenByteBlock34*)_This, (NativeAba*)_This);
	}

	internal unsafe static void ReleaseStdLv(lv* _This)
	{
		avei((SixteenByteBlock02*)_This, (NativeAax*)_This);
	}

	internal unsafe static void ReleaseStdLw(lw* _This)
	{
		aveh((SixteenByteBlock19*)_This, (NativeAav*)_This);
	}

	internal unsafe static void ReleaseStdLx(lx* _This)
	{
		aveg((SixteenByteBlock24*)_This, (NativeAas*)_This);
	}

	internal unsafe static void ReleaseStdLy(ly* _This)
	{
		avef((SixteenByteBlock30*)_This, (NativeAap*)_This);
	}

	internal unsafe static void ReleaseStdMb(NativeLayout49* _This)
	{
		avee((SixteenByteBlock94*)_This, (aah*)_This);
	}

	/// <summary>
	/// Calls aved with the same two casts as ReleaseStdQj, so both methods end in the same call for
	/// the same address.
	/// </summary>
	internal unsafe static void ReleaseStdMq(NativeLayout48* _This)
	{
		aved((SixteenByteBlock92*)_This, (NativeZw*)_This);
	}

	/// <summary>
	/// Shares avdo and its casts with ReleaseStdQh.
	/// </summary>
	internal unsafe static void ReleaseStdMr(NativeLayout29* _This)
	{
		avdo((SixteenByteBlock71*)_This, (zl*)_This);
	}

	/// <summary>
	/// Shares avdm and its casts with ReleaseStdQg.
	/// </summary>
	internal unsafe static void ReleaseStdMs(NativeLayout09* _This)
	{
		avdm((SixteenByteBlock51*)_This, (zj*)_This);
	}

	/// <summary>
	/// Shares avdl and its casts with ReleaseStdQb.
	/// </summary>
	internal unsafe static void ReleaseStdMg(NativeLayout85* _This)
	{
		avdl((Block16Long015*)_This, (yx*)_This);
	}

	/// <summary>
	/// Always runs bzwc; the 240-byte block is freed only when bit 0 of _Flags is set.
	/// </summary>
	internal unsafe static void* DeleteFatigueCommand(FatigueCommand* _This, uint _Flags)
	{
		bzwc(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 240uL);
		}
		return _This;
	}

	/// <summary>
	/// Passes both objects to ataj as FatigueCommand pointers, so that call sees only the base-type
	/// view of each. Then returns _This for chaining.
	/// </summary>
	internal unsafe static FatigueCommand_2017* CopyAssignFatigueCommand2017(FatigueCommand_2017* _This, FatigueCommand_2017* _Right)
	{
		ataj((FatigueCommand*)_This, (FatigueCommand*)_Right);
		return _This;
	}

	/// <summary>
	/// Cleans up with bzvz instead of bzwc, but frees the same 240 bytes as DeleteFatigueCommand
	/// when bit 0 of _Flags is set.
	/// </summary>
	internal unsafe static void* DeleteFatigueCommand2017(FatigueCommand_2017* _This, uint _Flags)
	{
		bzvz(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 240uL);
		}
		return _This;
	}

	/// <summary>
	/// Runs bzwa, then frees 336 bytes when bit 0 of _Flags is set.
	/// </summary>
	internal unsafe static void* DeleteFatigueStressReadOutCommand(FatigueStressReadOutCommand* _This, uint _Flags)
	{
		bzwa(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 336uL);
		}
		return _This;
	}

	/// <summary>
	/// ShipData's first field holds a pointer to its private block. This passes that block to
	/// delete with size 100, then zeroes the field so the wrapper no longer refers to the released
	/// memory.
	/// </summary>
	internal unsafe static void DestroyShipData(ShipData* _This)
	{
		delete((ulong*)(*(nint*)_This), 100uL);
		*(nint*)_This = 0;
	}

	/// <summary>
	/// Takes over other's private-block pointer and zeroes other's field, so only _This refers to
	/// the block afterwards.
	/// </summary>
	internal unsafe static ShipData* MoveAssignShipData(ShipData* _This, ShipData* other)
	{
		*(nint*)_This = *(nint*)other;
		*(nint*)other = 0;
		return _This;
	}

	/// <summary>
	/// Does nothing when both wrappers are the same object, or when both already point at one
	/// shared block. Otherwise it passes the two 100-byte private blocks to asrc, so each wrapper
	/// keeps its own block. Both private pointers must be non-null for that call.
	/// </summary>
	internal unsafe static ShipData* CopyAssignShipDataChecked(ShipData* _This, ShipData* other)
	{
		if ((nint)_This != (nint)other)
		{
			ShipData.ShipPrvData* target = (ShipData.ShipPrvData*)(*(nint*)_This);
			ShipData.ShipPrvData* source = (ShipData.ShipPrvData*)(*(nint*)other);
			if ((nint)source != (nint)target)
			{
				asrc(target, 100uL, source, 100uL);
			}
		}
		return _This;
	}

	/// <summary>
	/// Moves other's pointer into _This and zeroes other only when the two pointers differ. If both
	/// already hold the same block, nothing changes and other keeps its pointer too.
	/// </summary>
	internal unsafe static ShipData* MoveAssignShipDataChecked(ShipData* _This, ShipData* other)
	{
		ulong moved = (ulong)(*(nint*)other);
		if (*(nint*)_This != (nint)moved)
		{
			*(nint*)_This = (nint)moved;
			*(nint*)other = 0;
		}
		return _This;
	}

	/// <summary>
	/// Handles the private block as one 100-byte region, given to asrc for both sides.
	/// </summary>
	[SpecialName]
	internal unsafe static ShipData.ShipPrvData* CopyAssignShipPrvData(ShipData.ShipPrvData* _This, ShipData.ShipPrvData* other)
	{
		asrc(_This, 100uL, other, 100uL);
		return _This;
	}

	/// <summary>
	/// Returns at once when _This and other are the same address, so asrc never gets one region as
	/// both destination and source.
	/// </summary>
	internal unsafe static ShipData.ShipPrvData* CopyAssignShipPrvDataChecked(ShipData.ShipPrvData* _This, ShipData.ShipPrvData* other)
	{
		if ((nint)_This == (nint)other)
		{
			return _This;
		}
		asrc(_This, 100uL, other, 100uL);
		return _This;
	}

	/// <summary>
	/// Uses the same ownership scheme as ShipData, but with a 24-byte private block: the block is
	/// freed and the pointer zeroed.
	/// </summary>
	internal unsafe static void DestroyLcsTankData(LcsTankData* _This)
	{
		delete((ulong*)(*(nint*)_This), 24uL);
		*(nint*)_This = 0;
	}

	/// <summary>
	/// Transfers the private-block pointer and zeroes other's field, leaving _This as the only
	/// holder.
	/// </summary>
	internal unsafe static LcsTankData* MoveAssignLcsTankData(LcsTankData* _This, LcsTankData* other)
	{
		*(nint*)_This = *(nint*)other;
		*(nint*)other = 0;
		return _This;
	}

	/// <summary>
	/// Makes the same two-level check as the ShipData copy: equal wrappers or equal inner pointers
	/// skip the call; otherwise the two 24-byte blocks go to asrc.
	/// </summary>
	internal unsafe static LcsTankData* CopyAssignLcsTankDataChecked(LcsTankData* _This, LcsTankData* other)
	{
		if ((nint)_This != (nint)other)
		{
			LcsTankData.LtPrvData* target = (LcsTankData.LtPrvData*)(*(nint*)_This);
			LcsTankData.LtPrvData* source = (LcsTankData.LtPrvData*)(*(nint*)other);
			if ((nint)source != (nint)target)
			{
				asrc(target, 24uL, source, 24uL);
			}
		}
		return _This;
	}

	/// <summary>
	/// Moves only when the pointers differ; if they are equal, both objects keep holding the block.
	/// </summary>
	internal unsafe static LcsTankData* MoveAssignLcsTankDataChecked(LcsTankData* _This, LcsTankData* other)
	{
		ulong moved = (ulong)(*(nint*)other);
		if (*(nint*)_This != (nint)moved)
		{
			*(nint*)_This = (nint)moved;
			*(nint*)other = 0;
		}
		return _This;
	}

	/// <summary>
	/// Treats the 24-byte private block as one region for asrc.
	/// </summary>
	[SpecialName]
	internal unsafe static LcsTankData.LtPrvData* CopyAssignLtPrvData(LcsTankData.LtPrvData* _This, LcsTankData.LtPrvData* other)
	{
		asrc(_This, 24uL, other, 24uL);
		return _This;
	}

	/// <summary>
	/// Checks for self-assignment before making the 24-byte asrc call.
	/// </summary>
	internal unsafe static LcsTankData.LtPrvData* CopyAssignLtPrvDataChecked(LcsTankData.LtPrvData* _This, LcsTankData.LtPrvData* other)
	{
		if ((nint)_This != (nint)other)
		{
			asrc(_This, 24uL, other, 24uL);
		}
		return _This;
	}

	/// <summary>
	/// Treats the 136-byte private block as one region for asrc.
	/// </summary>
	[SpecialName]
	internal unsafe static LoadcaseData.LcPrvData* CopyAssignLcPrvData(LoadcaseData.LcPrvData* _This, LoadcaseData.LcPrvData* other)
	{
		asrc(_This, 136uL, other, 136uL);
		return _This;
	}

	/// <summary>
	/// Skips the 136-byte call when both pointers are the same address.
	/// </summary>
	internal unsafe static LoadcaseData.LcPrvData* CopyAssignLcPrvDataChecked(LoadcaseData.LcPrvData* _This, LoadcaseData.LcPrvData* other)
	{
		if ((nint)_This != (nint)other)
		{
			asrc(_This, 136uL, other, 136uL);
		}
		return _This;
	}

	/// <summary>
	/// Always gives 18.
	/// </summary>
	internal static ulong GetRecordSize()
	{
		return 18uL;
	}

	/// <summary>
	/// Treats the 212-byte private block as one region passed to asrc.
	/// </summary>
	[SpecialName]
	internal unsafe static PressureCompartmentData.PmPrvData* CopyAssignPmPrvData(PressureCompartmentData.PmPrvData* _This, PressureCompartmentData.PmPrvData* other)
	{
		asrc(_This, 212uL, other, 212uL);
		return _This;
	}

	/// <summary>
	/// Skips the 212-byte call on self-assignment.
	/// </summary>
	internal unsafe static PressureCompartmentData.PmPrvData* CopyAssignPmPrvDataChecked(PressureCompartmentData.PmPrvData* _This, PressureCompartmentData.PmPrvData* other)
	{
		if ((nint)_This != (nint)other)
		{
			asrc(_This, 212uL, other, 212uL);
		}
		return _This;
	}

	/// <summary>
	/// Returns _This without reading _Right.
	/// </summary>
	[SpecialName]
	internal unsafe static LoadStation* CopyAssignLoadStation(LoadStation* _This, LoadStation* _Right)
	{
		return _This;
	}

	/// <summary>
	/// Shares avdc and its casts with ReleaseStdPn.
	/// </summary>
	internal unsafe static void ReleaseStdNa(NativeLayout128* _This)
	{
		avdc((Block16Long059*)_This, (yd*)_This);
	}

	/// <summary>
	/// Shares avdb and its casts with ReleaseStdPm.
	/// </summary>
	internal unsafe static void ReleaseStdNb(NativeLayout129* _This)
	{
		avdb((Block16Long060*)_This, (xz*)_This);
	}

	internal unsafe static void ReleaseStdNe(NativeLayout127* _This)
	{
		avcv((Block16Long058*)_This, (xs*)_This);
	}

	internal unsafe static void ReleaseStdNf(NativeLayout126* _This)
	{
		avcu((Block16Long057*)_This, (xp*)_This);
	}

	internal unsafe static void ReleaseStdNg(NativeLayout125* _This)
	{
		avct((Block16Long056*)_This, (xm*)_This);
	}

	internal unsafe static void ReleaseStdNh(NativeLayout47* _This)
	{
		avcs((SixteenByteBlock91*)_This, (xk*)_This);
	}

	internal unsafe static void ReleaseStdNi(NativeLayout40* _This)
	{
		avcr((SixteenByteBlock84*)_This, (xi*)_This);
	}

	internal unsafe static void ReleaseStdNj(NativeLayout78* _This)
	{
		avcq((Block16Long007*)_This, (xg*)_This);
	}

	internal unsafe static void ReleaseStdNk(NativeLayout71* _This)
	{
		avcp((SixteenByteBlock116*)_This, (xe*)_This);
	}

	internal unsafe static void ReleaseStdNl(NativeLayout76* _This)
	{
		avco((Block16Long005*)_This, (xc*)_This);
	}

	internal unsafe static void ReleaseStdNm(NativeLayout77* _This)
	{
		avcn((Block16Long006*)_This, (xa*)_This);
	}

	/// <summary>
	/// Runs bzwf, then frees 40 bytes when bit 0 of _Flags is set; DeletePressureCommand2017 frees
	/// the same size after bzwe.
	/// </summary>
	internal unsafe static void* DeletePressureCommand(PressureCommand* _This, uint _Flags)
	{
		bzwf(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 40uL);
		}
		return _This;
	}

	internal unsafe static void* DeletePressureCommand2017(PressureCommand_2017* _This, uint _Flags)
	{
		bzwe(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 40uL);
		}
		return _This;
	}

	internal unsafe static void ReleaseStdNt(NativeLayout30* _This)
	{
		avcg((SixteenByteBlock72*)_This, (wo*)_This);
	}

	internal unsafe static void ReleaseStdNo(NativeLayout87* _This)
	{
		avce((Block16Long017*)_This, (wk*)_This);
	}

	/// <summary>
	/// Runs bzwd, then frees the 240-byte block when bit 0 of _Flags is set.
	/// </summary>
	internal unsafe static void* DeleteFatigueScreenCommand(FatigueScreenCommand* _This, uint _Flags)
	{
		bzwd(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 240uL);
		}
		return _This;
	}

	internal unsafe static void ReleaseStdNx(NativeLayout53* _This)
	{
		avbq((SixteenByteBlock98*)_This, (wc*)_This);
	}

	internal unsafe static void ReleaseStdNw(NativeLayout19* _This)
	{
		avbi((SixteenByteBlock61*)_This, (vx*)_This);
	}

	/// <summary>
	/// Passes both commands to athx as FatigueScreenCommand pointers, then returns _This for
	/// chaining.
	/// </summary>
	internal unsafe static FatigueScreenCommand_2017* CopyAssignFatigueScreenCommand2017(FatigueScreenCommand_2017* _This, FatigueScreenCommand_2017* _Right)
	{
		athx((FatigueScreenCommand*)_This, (FatigueScreenCommand*)_Right);
		return _This;
	}

	internal unsafe static void* DeleteFatigueScreenCommand2017(FatigueScreenCommand_2017* _This, uint _Flags)
	{
		bzwb(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 240uL);
		}
		return _This;
	}

	/// <summary>
	/// Runs bzwr, then frees the 416-byte block when bit 0 of _Flags is set.
	/// </summary>
	internal unsafe static void* DeleteBalanceAdj(BalanceAdj* _This, uint _Flags)
	{
		bzwr(_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 416uL);
		}
		return _This;
	}

	/// <summary>
	/// Makes the same avbe call, with the same casts, as ReleaseStdOf, so both methods end the same
	/// way for one address.
	/// </summary>
	internal unsafe static void ReleaseStdNy(NativeLayout45* _This)
	{
		avbe((SixteenByteBlock89*)_This, (NativeVs*)_This);
	}

	/// <summary>
	/// Reads the pointer stored in the first field and returns the address 28 bytes past it, typed
	/// as oa. There is no null check, so a zero field gives address 28.
	/// </summary>
	internal unsafe static oa* GetValueAddressNz(Record8Bytes90* _This)
	{
		return (oa*)(*(byte**)_This + 28);
	}

	/// <summary>
	/// Compares the first 8 bytes of each side as a long, so the two are equal exactly when those
	/// fields match. The result is marshalled as a one-byte bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualOb(NativeBlock8_23* _This, NativeBlock8_23* _Right)
	{
		return *(long*)_This == *(long*)_Right;
	}

	/// <summary>
	/// Works like GetValueAddressNz: returns 28 bytes past the pointer held in the first field,
	/// typed as od.
	/// </summary>
	internal unsafe static od* GetValueAddressOc(Record8Bytes93* _This)
	{
		return (od*)(*(byte**)_This + 28);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualOe(NativeBlock8_26* _This, NativeBlock8_26* _Right)
	{
		return *(long*)_This == *(long*)_Right;
	}

	/// <summary>
	/// Stores avbd's result for the key in the caller-supplied __ret and returns __ret, so the
	/// found position goes into storage the caller owns.
	/// </summary>
	internal unsafe static Record8Bytes90* FindIteratorByKey(Record16_038* _This, Record8Bytes90* __ret, int* _Keyval)
	{
		*(long*)__ret = (long)avbd(_This, _Keyval);
		return __ret;
	}

	/// <summary>
	/// Copies the first 8 bytes of _This into __ret.
	/// </summary>
	internal unsafe static Record8Bytes90* CopyIteratorFrom(Record16_038* _This, Record8Bytes90* __ret)
	{
		*(long*)__ret = *(long*)_This;
		return __ret;
	}

	internal unsafe static void ReleaseStdOf(Record16_038* _This)
	{
		avbe((SixteenByteBlock89*)_This, (NativeVs*)_This);
	}

	internal unsafe static void ResetStdOg(SizedNativeBlock01* _This)
	{
		atqy(_This);
	}

	internal unsafe static void ResetStdOh(oh* _This)
	{
		atqz(_This);
	}

	/// <summary>
	/// When the objects are distinct, calls aued on the destination first and then passes both to
	/// avit. On self-assignment it skips both calls, so _Right is never passed through aued before
	/// it is read.
	/// </summary>
	internal unsafe static NativeLayout19* CopyAssignStdNw(NativeLayout19* _This, NativeLayout19* _Right)
	{
		if ((nint)_This != (nint)_Right)
		{
			aued((Record16_010*)_This);
			avit((Record16_010*)_This, (Record16_010*)_Right);
		}
		return _This;
	}

	internal unsafe static void ReleaseStdOi(Record16_010* _This)
	{
		avbi((SixteenByteBlock61*)_This, (vx*)_This);
	}

	internal unsafe static void ResetStdNv(nv* _This)
	{
		atrg(_This);
	}

	/// <summary>
	/// Same order as CopyAssignStdNw: auej on the destination, then aviz with the source, both
	/// skipped when the addresses match.
	/// </summary>
	internal unsafe static NativeLayout53* CopyAssignStdNx(NativeLayout53* _This, NativeLayout53* _Right)
	{
		if ((nint)_This != (nint)_Right)
		{
			auej((Record16_048*)_This);
			aviz((Record16_048*)_This, (Record16_048*)_Right);
		}
		return _This;
	}

	internal unsafe static void ReleaseStdOj(Record16_048* _This)
	{
		avbq((SixteenByteBlock98*)_This, (wc*)_This);
	}

	internal unsafe static void ResetStdNu(nu* _This)
	{
		atro(_This);
	}

	internal unsafe static void ResetStdOk(ok* _This)
	{
		atrr(_This);
	}

	internal unsafe static void ResetStdOl(ol* _This)
	{
		atrt(_This);
	}

	/// <summary>
	/// Calls auet and then avjh, in that order, with the same self-assignment check.
	/// </summary>
	internal unsafe static NativeLayout87* CopyAssignStdNo(NativeLayout87* _This, NativeLayout87* _Right)
	{
		if ((nint)_This != (nint)_Right)
		{
			auet((Record16_083*)_This);
			avjh((Record16_083*)_This, (Record16_083*)_Right);
		}
		return _This;
	}

	internal unsafe static void ReleaseStdOo(Record16_083* _This)
	{
		avce((Block16Long017*)_This, (wk*)_This);
	}

	/// <summary>
	/// Calls auex and then avjm, both skipped on self-assignment.
	/// </summary>
	internal unsafe static NativeLayout30* CopyAssignStdNt(NativeLayout30* _This, NativeLayout30* _Right)
	{
		if ((nint)_This != (nint)_Right)
		{
			auex((Record16_021*)_This);
			avjm((Record16_021*)_This, (Record16_021*)_Right);
		}
		return _This;
	}

	internal unsafe static void ReleaseStdOp(Record16_021* _This)
	{
		avcg((SixteenByteBlock72*)_This, (wo*)_This);
	}

	internal unsafe static void ResetStdNp(np* _This)
	{
		atsf(_This);
	}

	/// <summary>
	/// From here through ReleaseStdPg, each method on a Record16 type repeats the helper call of an
	/// earlier ReleaseStd method on a NativeLayout type; for example, this one and ReleaseStdNm
	/// both call avcn with the same casts.
	/// </summary>
	internal unsafe static void ReleaseStdOx(Record16_072* _This)
	{
		avcn((Block16Long006*)_This, (xa*)_This);
	}

	internal unsafe static void ReleaseStdOy(Record16_071* _This)
	{
		avco((Block16Long005*)_This, (xc*)_This);
	}

	internal unsafe static void ReleaseStdOz(Record16_066* _This)
	{
		avcp((SixteenByteBlock116*)_This, (xe*)_This);
	}

	internal unsafe static void ReleaseStdPa(Record16_073* _This)
	{
		avcq((Block16Long007*)_This, (xg*)_This);
	}

	internal unsafe static void ReleaseStdPb(Record16_033* _This)
	{
		avcr((SixteenByteBlock84*)_This, (xi*)_This);
	}

	internal unsafe static void ReleaseStdPc(Record16_040* _This)
	{
		avcs((SixteenByteBlock91*)_This, (xk*)_This);
	}

	internal unsafe static void ReleaseStdPd(Record16_122* _This)
	{
		avct((Block16Long056*)_This, (xm*)_This);
	}

	internal unsafe static void ReleaseStdPe(Record16_123* _This)
	{
		avcu((Block16Long057*)_This, (xp*)_This);
	}

	internal unsafe static void ReleaseStdPg(Record16_124* _This)
	{
		avcv((Block16Long058*)_This, (xs*)_This);
	}

	internal unsafe static void ResetStdPh(ph* _This)
	{
		atti(_This);
	}

	internal unsafe static void ResetStdPi(pi* _This)
	{
		attk(_This);
	}

	internal unsafe static void ResetStdPj(SizedNativeBlock31* _This)
	{
		attn(_This);
	}

	internal unsafe static void ResetStdPk(SizedNativeBlock05* _This)
	{
		attp(_This);
	}

	internal unsafe static void ResetStdPl(pl* _This)
	{
		attq(_This);
	}

	internal unsafe static void ReleaseStdPm(Record16_126* _This)
	{
		avdb((Block16Long060*)_This, (xz*)_This);
	}

	internal unsafe static void ReleaseStdPn(Record16_125* _This)
	{
		avdc((Block16Long059*)_This, (yd*)_This);
	}

	internal unsafe static void ResetStdPo(SizedNativeBlock04* _This)
	{
		attx(_This);
	}

	internal unsafe static void ResetStdPp(pp* _This)
	{
		atty(_This);
	}

	internal unsafe static void ResetStdPq(pq* _This)
	{
		attz(_This);
	}

	internal unsafe static void ResetStdPr(pr* _This)
	{
		atua(_This);
	}

	internal unsafe static void ResetStdPs(ps* _This)
	{
		atub(_This);
	}

	internal unsafe static void ResetStdPt(pt* _This)
	{
		atud(_This);
	}

	internal unsafe static void ResetStdPu(pu* _This)
	{
		atuf(_This);
	}

	/// <summary>
	/// Calls auhd and then avlb, on distinct objects only.
	/// </summary>
	internal unsafe static NativeLayout85* CopyAssignStdMg(NativeLayout85* _This, NativeLayout85* _Right)
	{
		if ((nint)_This != (nint)_Right)
		{
			auhd((Record16_081*)_This);
			avlb((Record16_081*)_This, (Record16_081*)_Right);
		}
		return _This;
	}

	internal unsafe static void ReleaseStdQb(Record16_081* _This)
	{
		avdl((Block16Long015*)_This, (yx*)_This);
	}

	internal unsafe static void ReleaseStdQg(qg* _This)
	{
		avdm((SixteenByteBlock51*)_This, (zj*)_This);
	}

	/// <summary>
	/// Calls auhi and then avlh, both skipped when an object is assigned to itself.
	/// </summary>
	internal unsafe static NativeLayout29* CopyAssignStdMr(NativeLayout29* _This, NativeLayout29* _Right)
	{
		if ((nint)_This != (nint)_Right)
		{
			auhi((Record16_020*)_This);
			avlh((Record16_020*)_This, (Record16_020*)_Right);
		}
		return _This;
	}

	internal unsafe static void ReleaseStdQh(Record16_020* _This)
	{
		avdo((SixteenByteBlock71*)_This, (zl*)_This);
	}

	internal unsafe static void ResetStdMh(mh* _This)
	{
		atut(_This);
	}

	internal unsafe static void ResetStdQi(qi* _This)
	{
		atuw(_This);
	}

	/// <summary>
	/// Ends in the same aved call as ReleaseStdMq.
	/// </summary>
	internal unsafe static void ReleaseStdQj(Record16_041* _This)
	{
		aved((SixteenByteBlock92*)_This, (NativeZw*)_This);
	}
}
