/*
 * Helpers for the native containers behind the rule engine. They handle arrays of strings,
 * stiffeners, frames, bulkheads and tanks, plus tree and list maps, all through raw pointers. Most
 * methods are pass-through casts that return their argument, or copy a single 8-byte pointer.
 * Allocation helpers check an element count against a per-type limit, turn it into bytes and take
 * either a large-block or an ordinary allocator. Iterator helpers keep one node or element pointer
 * in the first 8 bytes of the iterator, which the compare, advance and offset helpers then read.
 */
using TORNENO.RuleEngine.RuleEngineData;
using NativeLayouts;

internal partial class Module1
{
	/// <summary>
	/// Returns its argument unchanged; it only gives the pointer a distinct call site, like the
	/// other As* helpers here.
	/// </summary>
	internal static unsafe vv* AsVvPointer(vv* value)
	{
		return value;
	}

	internal static unsafe ago* AsAgoPointer(ago* value)
	{
		return value;
	}

	/// <summary>
	/// Copies the 8-byte pointer stored in source into target, treating both slots as 64-bit
	/// integers so no pointed-to characters are touched.
	/// </summary>
	internal static unsafe void CopyCharPointer(char** target, char** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe CharSequence* AsDyPointer(CharSequence* pointer)
	{
		return pointer;
	}

	internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* AsStiffenerPointer(TORNENO.RuleEngine.PanelAutomation.StiffenerData* pointer)
	{
		return pointer;
	}

	/// <summary>
	/// The allocator argument is not read; destruction is handed to bwvf on the stiffener alone,
	/// and no memory is freed here.
	/// </summary>
	internal static unsafe void DestroyStiffener(fxv* allocator, TORNENO.RuleEngine.PanelAutomation.StiffenerData* stiffener)
	{
		bwvf(stiffener);
	}

	internal static unsafe char** AsCharPointerRef(char** value)
	{
		return value;
	}

	internal static unsafe char** AsCharPointerSlot(char** value)
	{
		return value;
	}

	internal static unsafe void CopyFxtPointer(fxt** target, fxt** source)
	{
		*(long*)target = *(long*)source;
	}

	/// <summary>
	/// Doubles an element count, but first calls asrr for any count above 2^63 - 1, whose double
	/// would not fit in 64 bits (2^63 doubled wraps to 0).
	/// </summary>
	internal static ulong DoubleCountChecked(ulong count)
	{
		if (count > 9223372036854775807ul)
		{
			asrr();
		}

		// For counts that pass the check, for example 40, the result is plain 80.
		return count * 2ul;
	}

	/// <summary>
	/// Stores the node pointer in the iterator's first 8 bytes and ignores the list argument;
	/// InitFywFromNode and InitFyyFromNode do the same for their iterator types.
	/// </summary>
	internal static unsafe Record8Bytes99* InitFyvFromNode(Record8Bytes99* iterator, fxt* node, Block16Long010* list)
	{
		*(fxt**)iterator = node;
		return iterator;
	}

	/// <summary>
	/// Destroys the stiffener through bwvf, then frees its 208-byte block only when bit 0 of flags
	/// is set.
	/// </summary>
	internal static unsafe void* DeleteStiffener(TORNENO.RuleEngine.PanelAutomation.StiffenerData* stiffener, uint flags)
	{
		bwvf(stiffener);
		// With flags 1 the memory is released after destruction; with flags 0 the object is only
		// destroyed, and the caller keeps ownership of the storage.
		if ((flags & 1u) != 0u)
		{
			@delete((void*)stiffener, 208ul);
		}

		// The original pointer is returned in both cases, so after a freeing call the caller must
		// not dereference it.
		return (void*)stiffener;
	}

	internal static unsafe NativeBlock8_32* InitFywFromNode(NativeBlock8_32* iterator, fxt* node, Block16Long010* list)
	{
		*(fxt**)iterator = node;
		return iterator;
	}

	internal static unsafe Block8Item38* InitFyyFromNode(Block8Item38* iterator, fxt* node, Block16Long010* list)
	{
		*(fxt**)iterator = node;
		return iterator;
	}

	/// <summary>
	/// Takes a range of elements and does nothing with it; NoOpStiffenerRange, NoOpFrameRange,
	/// NoOpBulkheadRange and NoOpTankRange are empty in the same way.
	/// </summary>
	internal static unsafe void NoOpDyRange(SizedNativeBlock26* container, CharSequence* first, CharSequence* last)
	{
	}

	/// <summary>
	/// Largest count of 32-byte CharSequence elements whose byte size still fits in 64 bits;
	/// AllocateDyArray and ReserveOm check against this same limit.
	/// </summary>
	internal static unsafe ulong MaxElementCountOm(SizedNativeBlock26* container)
	{
		return 576460752303423487ul;
	}

	/// <summary>
	/// Allocates raw, unconstructed storage for count CharSequence elements of 32 bytes each; the
	/// allocator argument is not used.
	/// </summary>
	internal static unsafe CharSequence* AllocateDyArray(ahf* allocator, ulong count)
	{
		// Counts above the limit call asrr before the multiplication, since count * 32 would
		// otherwise wrap.
		if (count > 576460752303423487ul)
		{
			asrr();
		}

		// For example 100 elements need 3200 bytes and 200 elements need 6400 bytes.
		ulong byteCount = count * 32ul;
		void* block = null;
		// Requests of 4096 bytes or more go to axnr and smaller ones to @new, so 6400 bytes takes
		// the axnr path and 3200 bytes the @new path.
		if (byteCount >= 4096ul)
		{
			block = axnr(byteCount);
		}
		else if (byteCount != 0ul)
		{
			block = @new(byteCount);
		}

		// A count of zero skips both allocators and returns null, so callers must accept a null
		// array for empty storage.
		return (CharSequence*)block;
	}

	internal static unsafe fxu* AsFxuPointer(fxu* value)
	{
		return value;
	}

	internal static unsafe void NoOpStiffenerRange(NativeValueBlock* container, TORNENO.RuleEngine.PanelAutomation.StiffenerData* first, TORNENO.RuleEngine.PanelAutomation.StiffenerData* last)
	{
	}

	internal static unsafe void NoOpFrameRange(SizedNativeBlock04* container, CsrsFrame** first, CsrsFrame** last)
	{
	}

	internal static unsafe ulong MaxElementCountPo(SizedNativeBlock04* container)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Same pattern as AllocateDyArray for 8-byte frame pointers: a count over 2^61 - 1 calls asrr,
	/// and 512 entries (4096 bytes) is the smallest count sent to axnr.
	/// </summary>
	internal static unsafe CsrsFrame** AllocateFrameArray(aie* allocator, ulong count)
	{
		if (count > 2305843009213693951ul)
		{
			asrr();
		}

		ulong byteCount = count * 8ul;
		void* block = null;
		if (byteCount >= 4096ul)
		{
			block = axnr(byteCount);
		}
		else if (byteCount != 0ul)
		{
			block = @new(byteCount);
		}

		return (CsrsFrame**)block;
	}

	internal static unsafe void NoOpBulkheadRange(SizedNativeBlock02* container, Bulkhead** first, Bulkhead** last)
	{
	}

	internal static unsafe ulong MaxElementCountFwu(SizedNativeBlock02* container)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Pointer-array allocation for bulkheads, with the 8-byte element size, count limit, 4096-byte
	/// split and null-on-zero result of AllocateFrameArray.
	/// </summary>
	internal static unsafe Bulkhead** AllocateBulkheadArray(fyf* allocator, ulong count)
	{
		if (count > 2305843009213693951ul)
		{
			asrr();
		}

		ulong byteCount = count * 8ul;
		void* block = null;
		if (byteCount >= 4096ul)
		{
			block = axnr(byteCount);
		}
		else if (byteCount != 0ul)
		{
			block = @new(byteCount);
		}

		return (Bulkhead**)block;
	}

	internal static unsafe void NoOpTankRange(SizedNativeBlock07* container, TankInfo** first, TankInfo** last)
	{
	}

	internal static unsafe ulong MaxElementCountFwt(SizedNativeBlock07* container)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe TankInfo** AllocateTankArray(fyg* allocator, ulong count)
	{
		if (count > 2305843009213693951ul)
		{
			asrr();
		}

		ulong byteCount = count * 8ul;
		void* block = null;
		if (byteCount >= 4096ul)
		{
			block = axnr(byteCount);
		}
		else if (byteCount != 0ul)
		{
			block = @new(byteCount);
		}

		return (TankInfo**)block;
	}

	/// <summary>
	/// Reinterprets the container as its allocator at the same address; the other CastTo* helpers
	/// below do the same for their container and allocator pairs.
	/// </summary>
	internal static unsafe ahf* CastToAhf(SizedNativeBlock26* container)
	{
		return (ahf*)container;
	}

	/// <summary>
	/// Ignores other and returns allocator, so no allocator state is copied.
	/// </summary>
	internal static unsafe ahf* AsAhfAlias(ahf* allocator, ahf* other)
	{
		return allocator;
	}

	internal static unsafe ulong MaxElementCountAhf(ahf* allocator)
	{
		return 576460752303423487ul;
	}

	internal static unsafe aie* CastToAie(SizedNativeBlock04* container)
	{
		return (aie*)container;
	}

	internal static unsafe ulong MaxElementCountAie(aie* allocator)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe fyf* CastToFyf(SizedNativeBlock02* container)
	{
		return (fyf*)container;
	}

	internal static unsafe ulong MaxElementCountFyf(fyf* allocator)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe fyg* CastToFyg(SizedNativeBlock07* container)
	{
		return (fyg*)container;
	}

	internal static unsafe ulong MaxElementCountFyg(fyg* allocator)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Performs no copy and only returns target; assigning one allocator of this kind to another
	/// changes nothing.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ahf* AssignAhf(ahf* target, ahf* source)
	{
		return target;
	}

	internal static unsafe ahf* CastToAhfFromAok(Block24Record01* container)
	{
		return (ahf*)container;
	}

	internal static unsafe aie* CastToAieFromAos(Block24_80* container)
	{
		return (aie*)container;
	}

	internal static unsafe fyf* CastToFyfFromFyh(Block24_77* container)
	{
		return (fyf*)container;
	}

	internal static unsafe fyg* CastToFygFromFyi(NativeBlock24_032* container)
	{
		return (fyg*)container;
	}

	/// <summary>
	/// Copy-constructs one CharSequence at target from source through atqf; the allocator is not
	/// consulted.
	/// </summary>
	internal static unsafe void ConstructDyRange(ahf* allocator, CharSequence* target, CharSequence* source)
	{
		atqf(target, source);
	}

	internal static unsafe CharSequence* DereferenceDyIterator(CharSequence** iterator)
	{
		return *iterator;
	}

	internal static unsafe fzf* AsFzfPointer(fzf* value)
	{
		return value;
	}

	/// <summary>
	/// Leaves the pointer slot as it is, since destroying a plain pointer needs no work.
	/// </summary>
	internal static unsafe void NoOpFxtDestroy(fxt** target)
	{
	}

	/// <summary>
	/// Copies one stiffener into another through cixv; ConstructStiffenerRange calls the same
	/// routine, so construction and assignment share one code path here.
	/// </summary>
	internal static unsafe void AssignStiffener(TORNENO.RuleEngine.PanelAutomation.StiffenerData* target, TORNENO.RuleEngine.PanelAutomation.StiffenerData* source)
	{
		cixv(target, source);
	}

	internal static unsafe void ConstructStiffenerRange(fxv* allocator, TORNENO.RuleEngine.PanelAutomation.StiffenerData* target, TORNENO.RuleEngine.PanelAutomation.StiffenerData* source)
	{
		cixv(target, source);
	}

	internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* DereferenceStiffenerIterator(TORNENO.RuleEngine.PanelAutomation.StiffenerData** iterator)
	{
		return *iterator;
	}

	internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData** AsStiffenerSlot(TORNENO.RuleEngine.PanelAutomation.StiffenerData** value)
	{
		return value;
	}

	internal static unsafe void CopyFrameSlot(CsrsFrame** target, CsrsFrame** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe CsrsFrame** AsFrameSlot(CsrsFrame** pointer)
	{
		return pointer;
	}

	/// <summary>
	/// Writes the 8-byte frame pointer from source into target; the allocator is not used, and the
	/// bulkhead and tank variants work the same way.
	/// </summary>
	internal static unsafe void AssignFrameAt(aie* allocator, CsrsFrame** target, CsrsFrame** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe CsrsFrame** DereferenceFrameIterator(CsrsFrame*** iterator)
	{
		return *iterator;
	}

	internal static unsafe void CopyBulkheadSlot(Bulkhead** target, Bulkhead** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe Bulkhead** AsBulkheadSlot(Bulkhead** pointer)
	{
		return pointer;
	}

	internal static unsafe void AssignBulkheadAt(fyf* allocator, Bulkhead** target, Bulkhead** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe Bulkhead** DereferenceBulkheadIterator(Bulkhead*** iterator)
	{
		return *iterator;
	}

	internal static unsafe void CopyTankSlot(TankInfo** target, TankInfo** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe TankInfo** AsTankSlot(TankInfo** pointer)
	{
		return pointer;
	}

	internal static unsafe void AssignTankAt(fyg* allocator, TankInfo** target, TankInfo** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe TankInfo** DereferenceTankIterator(TankInfo*** iterator)
	{
		return *iterator;
	}

	internal static unsafe char** AsCharSlotArg(char** value)
	{
		return value;
	}

	internal static unsafe fxt** AsFxtSlot(fxt** value)
	{
		return value;
	}

	internal static unsafe fxt** AsFxtSlotArg(fxt** value)
	{
		return value;
	}

	/// <summary>
	/// The holder's first 8 bytes hold a block pointer, and bwwp runs on it only when it is not
	/// null.
	/// </summary>
	internal static unsafe void FreeIfAllocated(fzg* holder)
	{
		void* block = *(void**)holder;
		// A holder whose pointer is null is left alone, so calling this on empty storage is
		// harmless.
		if (block != null)
		{
			bwwp(block);
		}
	}

	internal static unsafe void NoOpFzhRelease(Block24Slot056* holder)
	{
	}

	internal static unsafe void NoOpFziRelease(Block24Slot051* holder)
	{
	}

	internal static unsafe void NoOpFzjRelease(Block24Slot054* holder)
	{
	}

	internal static unsafe int* AsIntPointer(fwz* value)
	{
		return (int*)value;
	}

	/// <summary>
	/// Grows the string container's capacity through bxgt after checking the requested capacity
	/// against the same limit as MaxElementCountOm.
	/// </summary>
	internal static unsafe void ReserveOm(SizedNativeBlock26* container, ulong newCapacity)
	{
		// A capacity above the limit calls bxda instead of letting bxgt compute a byte size that
		// would wrap.
		if (newCapacity > 576460752303423487ul)
		{
			bxda();
		}

		bxgt(container, newCapacity);
	}

	internal static unsafe void ClearFzm(Block16Item312* container)
	{
		bxgs((Block16_02*)container);
	}

	/// <summary>
	/// Uses a smaller fixed limit than the pointer arrays; MaxElementCountFxu returns the same
	/// value, so both views of this container agree.
	/// </summary>
	internal static unsafe ulong MaxElementCountFxa(Record16_076* container)
	{
		return 288230376151711743ul;
	}

	internal static unsafe fxu* CastToFxu(Record16_076* container)
	{
		return (fxu*)container;
	}

	internal static unsafe ulong MaxElementCountFxu(fxu* allocator)
	{
		return 288230376151711743ul;
	}

	internal static unsafe fxu* CastToFxuFromFyc(Block16Record052* container)
	{
		return (fxu*)container;
	}

	internal static unsafe Record8Bytes99* AsFyvPointer(Record8Bytes99* value)
	{
		return value;
	}

	internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* AsStiffenerValue(TORNENO.RuleEngine.PanelAutomation.StiffenerData* value)
	{
		return value;
	}

	internal static unsafe TORNENO.RuleEngine.PanelAutomation.StiffenerData* AsStiffenerArg(TORNENO.RuleEngine.PanelAutomation.StiffenerData* value)
	{
		return value;
	}

	internal static unsafe void AssignStiffenerRange(fxv* allocator, TORNENO.RuleEngine.PanelAutomation.StiffenerData* target, TORNENO.RuleEngine.PanelAutomation.StiffenerData* source)
	{
		bwtx(target, source);
	}

	internal static unsafe CsrsFrame** AsFrameValue(CsrsFrame** value)
	{
		return value;
	}

	internal static unsafe CsrsFrame** AsFrameArg(CsrsFrame** value)
	{
		return value;
	}

	internal static unsafe CsrsFrame** DereferenceFrameSlot(CsrsFrame*** value)
	{
		return *value;
	}

	internal static unsafe Bulkhead** AsBulkheadValue(Bulkhead** value)
	{
		return value;
	}

	internal static unsafe Bulkhead** DereferenceBulkheadSlot(Bulkhead*** value)
	{
		return *value;
	}

	internal static unsafe TankInfo** AsTankValue(TankInfo** value)
	{
		return value;
	}

	internal static unsafe TankInfo** DereferenceTankSlot(TankInfo*** value)
	{
		return *value;
	}

	internal static unsafe BoundaryElement* AsBoundaryElement(BoundaryElement* value)
	{
		return value;
	}

	internal static unsafe ahf* AsAhfArg(ahf* value)
	{
		return value;
	}

	internal static unsafe CharSequence** AsDyIteratorSlot(CharSequence** value)
	{
		return value;
	}

	internal static unsafe CharSequence* DereferenceDyValue(CharSequence** iterator)
	{
		return *iterator;
	}

	/// <summary>
	/// Stores the pointer read from newValue into slot and returns what the slot held before, so
	/// one call both replaces and hands back ownership.
	/// </summary>
	internal static unsafe fxt* ExchangeFxtPointer(fxt** slot, void** newValue)
	{
		// The old value is read before the write; in the reverse order the method would return the
		// new pointer.
		fxt* previous = *slot;
		*(void**)slot = *newValue;
		return previous;
	}

	internal static unsafe Block16Long010* CastToFxs(Record16_076* container)
	{
		return (Block16Long010*)container;
	}

	internal static unsafe NativeVt* CastToVt(Record16_076* container)
	{
		return (NativeVt*)container;
	}

	internal static unsafe NativeVt* CastToVtFromFym(Block16Item192* container)
	{
		return (NativeVt*)container;
	}

	internal static unsafe int* AsIntFromFzf(fzf* value)
	{
		return (int*)value;
	}

	internal static unsafe fxt** AsFxtArg(fxt** value)
	{
		return value;
	}

	internal static unsafe void CopyFxtSlot(fxt** target, fxt** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe fxt** AsFxtAlias(fxt** value)
	{
		return value;
	}

	internal static unsafe void AssignFrameSlot(aie* allocator, CsrsFrame** target, CsrsFrame** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe void AssignBulkheadSlot(fyf* allocator, Bulkhead** target, Bulkhead** source)
	{
		*(long*)target = *(long*)source;
	}

	internal static unsafe CharSequence** AsDySlot(CharSequence** value)
	{
		return value;
	}

	internal static unsafe Block16Long010* AsFxsPointer(Block16Long010* value)
	{
		return value;
	}

	internal static unsafe void ConstructDyRangeAhf(ahf* allocator, CharSequence* target, CharSequence* source)
	{
		atqf(target, source);
	}

	internal static unsafe SizedNativeBlock26* AsOmPointer(SizedNativeBlock26* value)
	{
		return value;
	}

	internal static unsafe ahf* AsAhfValue(ahf* value)
	{
		return value;
	}

	/// <summary>
	/// Same exchange as ExchangeFxtPointer for a CharSequence slot.
	/// </summary>
	internal static unsafe CharSequence* ExchangeDyPointer(CharSequence** slot, void** newValue)
	{
		CharSequence* previous = *slot;
		*(void**)slot = *newValue;
		return previous;
	}

	internal static unsafe CharSequence** AsDySlotArg(CharSequence** value)
	{
		return value;
	}

	/// <summary>
	/// Placement form: no memory is allocated and the supplied address is returned as is, so the
	/// size is ignored.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong size, void* where, j.__clr_placement_new_t tag)
	{
		return where;
	}

	/// <summary>
	/// Placement delete counterpart, which releases nothing because placement new allocated
	/// nothing.
	/// </summary>
	internal static unsafe void @delete(void* block, void* where, j.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void ClearGap(NativeValueLink* link)
	{
		bxvk((SixteenByteBlock82*)link, (NodeVectorAllocator*)link);
	}

	/// <summary>
	/// Returns the number of wide characters needed for count multibyte bytes of text, plus one for
	/// a terminating null.
	/// </summary>
	internal static unsafe ulong ConvertMultiByteLength(sbyte* text, ulong count)
	{
		// Lengths above int.MaxValue are rejected because the length is passed on as an int.
		if (count > 2147483647ul)
		{
			throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}

		// Calling MultiByteToWideChar with a null output buffer and a size of zero asks only for
		// the needed length, without converting.
		ulong wideLength = (ulong)MultiByteToWideChar(3u, 0u, text, (int)count, null, 0);
		// A zero result is a failure only when there was input; an empty input legitimately needs
		// zero wide characters.
		if (wideLength == 0ul && count != 0ul)
		{
			throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
		}

		// For example 5 input bytes that convert to 5 wide characters give 6, while an empty input
		// gives 1.
		return wideLength + 1ul;
	}

	internal static unsafe void ClearGas(NativeLayout23* container)
	{
		bxvb((SixteenByteBlock65*)container, (TreeNodeAllocatorHandle*)container);
	}

	internal static unsafe void ClearGat(NativeLayout20* container)
	{
		bxuz((SixteenByteBlock62*)container, (MapHeadNode*)container);
	}

	internal static unsafe void ClearGaw(NativeLayout44* container)
	{
		bxux((SixteenByteBlock88*)container, (MapStorageRef*)container);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEqualGba(gba* left, gba* right)
	{
		return *(long*)left != *(long*)right;
	}

	internal static unsafe void ClearGbb(Record16_037* container)
	{
		bxux((SixteenByteBlock88*)container, (MapStorageRef*)container);
	}

	/// <summary>
	/// Returns the address 28 bytes past the node pointer held in the iterator; OffsetGbcHeaderPtr,
	/// OffsetGbgHeader and the other Offset* helpers use the same 28-byte offset.
	/// </summary>
	internal static unsafe IntHolder* OffsetGbcHeader(Record8Bytes77* iterator)
	{
		return (IntHolder*)(*(byte**)iterator + 28);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEqualGbe(NativeBlock8_09* left, NativeBlock8_09* right)
	{
		return *(long*)left != *(long*)right;
	}

	internal static unsafe void ClearGbf(gbf* container)
	{
		bxov(container);
	}

	internal static unsafe IntCell* OffsetGbgHeader(Record8Bytes76* iterator)
	{
		return (IntCell*)(*(byte**)iterator + 28);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEqualGbi(NativeBlock8_08* left, NativeBlock8_08* right)
	{
		return *(long*)left != *(long*)right;
	}

	internal static unsafe void ReleaseGbj(gbj* storage)
	{
		bxoz(storage);
	}

	internal static unsafe void ReleaseGbk(BlockRef* block)
	{
		ReleaseGbkStorage(block);
	}

	/// <summary>
	/// Stores the node pointer that bxuy returns for key into the result iterator and returns that
	/// iterator.
	/// </summary>
	internal static unsafe Record8Bytes76* AssignGblFromKey(Record16_011* map, Record8Bytes76* result, int* key)
	{
		*(void**)result = bxuy(map, key);
		return result;
	}

	/// <summary>
	/// Copies the map's first 8 bytes into the result iterator.
	/// </summary>
	internal static unsafe Record8Bytes76* CopyGblToGbg(Record16_011* map, Record8Bytes76* result)
	{
		*(long*)result = *(long*)map;
		return result;
	}

	internal static unsafe void ClearGbl(Record16_011* map)
	{
		bxuz((SixteenByteBlock62*)map, (MapHeadNode*)map);
	}

	internal static unsafe Record8Bytes77* AssignGbmFromKey(Record16_014* map, Record8Bytes77* result, int* key)
	{
		*(void**)result = bxva(map, key);
		return result;
	}

	internal static unsafe Record8Bytes77* CopyGbmToGbc(Record16_014* map, Record8Bytes77* result)
	{
		*(long*)result = *(long*)map;
		return result;
	}

	internal static unsafe void ClearGbm(Record16_014* map)
	{
		bxvb((SixteenByteBlock65*)map, (TreeNodeAllocatorHandle*)map);
	}

	/// <summary>
	/// Moves the element pointer forward by 32 bytes, one CharSequence, which matches the 32-byte
	/// stride used in AllocateDyArray.
	/// </summary>
	internal static unsafe Block8Slot093* AdvanceGbn(Block8Slot093* iterator)
	{
		*(byte**)iterator += 32;
		return iterator;
	}

	/// <summary>
	/// Reads the element pointer currently held in the iterator.
	/// </summary>
	internal static unsafe CharSequence* DereferenceGbn(Block8Slot093* iterator)
	{
		return *(CharSequence**)iterator;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEqualGbo(Block8Slot088* left, Block8Slot088* right)
	{
		return *(long*)left != *(long*)right;
	}

	/// <summary>
	/// Indexes 112-byte elements from the storage's base pointer; position 3 lands 336 bytes past
	/// the base, and the position is not range-checked.
	/// </summary>
	internal static unsafe TORNENO.RuleEngine.Utility.StiffenerData* GetStiffenerAt(SizedNativeBlock08* storage, ulong position)
	{
		return (TORNENO.RuleEngine.Utility.StiffenerData*)(*(byte**)storage + position * 112ul);
	}

	internal static unsafe TORNENO.RuleEngine.Utility.StiffenerData* GetStiffenerBase(SizedNativeBlock08* storage)
	{
		return *(TORNENO.RuleEngine.Utility.StiffenerData**)storage;
	}

	internal static unsafe void SetStiffenerStorage(SizedNativeBlock08* storage, TORNENO.RuleEngine.Utility.StiffenerData* value)
	{
		bxvc(storage, value);
	}

	internal static unsafe void ReleaseStiffenerStorage(SizedNativeBlock08* storage)
	{
		bxpp(storage);
	}

	/// <summary>
	/// Same indexing with 8-byte entries, so position 3 is 24 bytes past the base.
	/// </summary>
	internal static unsafe TORNENO.RuleEngine.LoadCase.LoadCaseData* GetLoadCaseAt(LoadCaseStorage* storage, ulong position)
	{
		return (TORNENO.RuleEngine.LoadCase.LoadCaseData*)(*(byte**)storage + position * 8ul);
	}

	internal static unsafe TORNENO.RuleEngine.LoadCase.LoadCaseData* GetLoadCaseBase(LoadCaseStorage* storage)
	{
		return *(TORNENO.RuleEngine.LoadCase.LoadCaseData**)storage;
	}

	internal static unsafe void SetLoadCaseStorage(LoadCaseStorage* storage, TORNENO.RuleEngine.LoadCase.LoadCaseData* value)
	{
		bxvg(storage, value);
	}

	internal static unsafe void ReleaseLoadCaseStorage(LoadCaseStorage* storage)
	{
		bxps(storage);
	}

	/// <summary>
	/// The buffer's first 8 bytes hold the character pointer, which FreeCharBuffer later passes to
	/// bzwz.
	/// </summary>
	internal static unsafe char* GetCharBuffer(msclr.interop.details.InteropRecord8_02* buffer)
	{
		return *(char**)buffer;
	}

	internal static unsafe void FreeCharBuffer(msclr.interop.details.InteropRecord8_02* buffer)
	{
		bzwz(*(char**)buffer);
	}

	/// <summary>
	/// Allocates size wide characters of 2 bytes each through bzxd and keeps the result in the
	/// buffer's first 8 bytes.
	/// </summary>
	internal static unsafe msclr.interop.details.InteropRecord8_02* AllocateCharBuffer(msclr.interop.details.InteropRecord8_02* buffer, ulong size)
	{
		// Doubling saturates at ulong.MaxValue instead of wrapping when size is above 2^63 - 1;
		// for example size 10 requests 20 bytes.
		ulong byteCount = size <= 9223372036854775807ul ? size * 2ul : ulong.MaxValue;
		*(char**)buffer = (char*)bzxd(byteCount);
		return buffer;
	}

	internal static unsafe void ReleaseGbq(gbq* storage)
	{
		bxpw(storage);
	}

	internal static unsafe void ReleaseGbs(SetStorage* storage)
	{
		bxpy(storage);
	}

	/// <summary>
	/// Clears target with bxsf and then copies source into it with bxsh.
	/// </summary>
	internal static unsafe NativeValueLink* AssignGap(NativeValueLink* target, NativeValueLink* source)
	{
		// Both calls are skipped when the two pointers are the same object, since bxsf runs on
		// target before bxsh reads source.
		if (target != source)
		{
			bxsf((Record16_031*)target);
			bxsh((Record16_031*)target, (Record16_031*)source);
		}

		return target;
	}

	/// <summary>
	/// Copies through the single routine bxqe and, unlike AssignGap, has no same-object check of
	/// its own.
	/// </summary>
	internal static unsafe NativeValueLink* AssignGapCopy(NativeValueLink* target, NativeValueLink* source)
	{
		bxqe((Record16_031*)target, (Record16_031*)source);
		return target;
	}

	internal static unsafe void ClearGbw(Record16_031* container)
	{
		bxvk((SixteenByteBlock82*)container, (NodeVectorAllocator*)container);
	}

	/// <summary>
	/// The container's first 8 bytes are copied into the iterator, so the iterator starts at the
	/// container's first element.
	/// </summary>
	internal static unsafe Block8Slot093* CopyOmToGbn(SizedNativeBlock26* container, Block8Slot093* result)
	{
		*(long*)result = *(long*)container;
		return result;
	}

	internal static unsafe CSRS.HDF.StiffAttr** GetStiffAttrAt(ml* storage, ulong position)
	{
		return (CSRS.HDF.StiffAttr**)(*(byte**)storage + position * 8ul);
	}

	/// <summary>
	/// Indexes 4-byte uint entries from the storage's base pointer; position 5 is 20 bytes past the
	/// base.
	/// </summary>
	internal static unsafe uint* GetUintAt(CharCell* storage, ulong position)
	{
		return (uint*)(*(byte**)storage + position * 4ul);
	}

	internal static unsafe void SetUintAt(CharCell* storage, uint* value)
	{
		bxvq(storage, value);
	}

	/// <summary>
	/// Appends one character through bgia and returns the same text pointer, so calls can be
	/// chained.
	/// </summary>
	internal static unsafe CharSequence* AppendDyChar(CharSequence* text, sbyte character)
	{
		bgia(text, character);
		return text;
	}

	/// <summary>
	/// Stores the map node in the iterator and ignores the map pointer; the other Construct*Range
	/// and Construct*From* helpers follow this pattern.
	/// </summary>
	internal static unsafe Record8Bytes76* ConstructGbgRange(Record8Bytes76* iterator, MapNodeBlock* node, SixteenByteBlock62* map)
	{
		*(MapNodeBlock**)iterator = node;
		return iterator;
	}

	internal static unsafe Record8Bytes77* ConstructGbcRange(Record8Bytes77* iterator, MapNodeItem* node, SixteenByteBlock65* map)
	{
		*(MapNodeItem**)iterator = node;
		return iterator;
	}

	internal static unsafe Block8Slot093* ConstructGbnFromDy(Block8Slot093* iterator, CharSequence* element, _Container_base0* container)
	{
		*(CharSequence**)iterator = element;
		return iterator;
	}

	internal static unsafe NativeBlock8_08* ConstructGbiRange(NativeBlock8_08* iterator, MapNodeBlock* node, SixteenByteBlock62* map)
	{
		*(MapNodeBlock**)iterator = node;
		return iterator;
	}

	internal static unsafe NativeBlock8_09* ConstructGbeRange(NativeBlock8_09* iterator, MapNodeItem* node, SixteenByteBlock65* map)
	{
		*(MapNodeItem**)iterator = node;
		return iterator;
	}

	internal static unsafe IntCell* AsGbhPointer(IntCell* value)
	{
		return value;
	}

	internal static unsafe IntHolder* AsGbdPointer(IntHolder* value)
	{
		return value;
	}

	/// <summary>
	/// True when both iterators hold the same 8-byte node pointer; IsSameGbe, IsSameGbi and
	/// IsSameGbo compare the same way.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsSameGba(gba* left, gba* right)
	{
		return *(long*)left == *(long*)right;
	}

	internal static unsafe SixteenByteBlock88* CastToGcd(Record16_037* container)
	{
		return (SixteenByteBlock88*)container;
	}

	internal static unsafe MapStorageRef* CastToGce(Record16_037* container)
	{
		return (MapStorageRef*)container;
	}

	internal static unsafe IntHolder* OffsetGbcHeaderPtr(Record8Bytes77* iterator)
	{
		return (IntHolder*)(*(byte**)iterator + 28);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsSameGbe(NativeBlock8_09* left, NativeBlock8_09* right)
	{
		return *(long*)left == *(long*)right;
	}

	internal static unsafe Block8Item14* ConstructGcfRange(Block8Item14* iterator, MapNodeItem* node, SixteenByteBlock65* map)
	{
		*(MapNodeItem**)iterator = node;
		return iterator;
	}

	internal static unsafe IntCell* OffsetGbgHeaderPtr(Record8Bytes76* iterator)
	{
		return (IntCell*)(*(byte**)iterator + 28);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsSameGbi(NativeBlock8_08* left, NativeBlock8_08* right)
	{
		return *(long*)left == *(long*)right;
	}

	internal static unsafe Block8Item13* ConstructGcgRange(Block8Item13* iterator, MapNodeBlock* node, SixteenByteBlock62* map)
	{
		*(MapNodeBlock**)iterator = node;
		return iterator;
	}

	internal static unsafe void ReleaseGbkStorage(BlockRef* block)
	{
		// bxvy has to run first, because it receives the block while that block is still
		// allocated.
		bxvy((Allocator*)block, *(void**)block);
		@delete(*(void**)block, 32ul);
	}

	internal static unsafe OffsetTag* AsGchPointer(OffsetTag* value)
	{
		return value;
	}

	internal static unsafe SixteenByteBlock62* CastToGby(Record16_011* map)
	{
		return (SixteenByteBlock62*)map;
	}

	internal static unsafe SixteenByteBlock62* CastToGbyView(Record16_011* map)
	{
		return (SixteenByteBlock62*)map;
	}

	internal static unsafe MapHeadNode* CastToGci(Record16_011* map)
	{
		return (MapHeadNode*)map;
	}

	internal static unsafe SixteenByteBlock65* CastToGca(Record16_014* map)
	{
		return (SixteenByteBlock65*)map;
	}

	internal static unsafe SixteenByteBlock65* CastToGcaView(Record16_014* map)
	{
		return (SixteenByteBlock65*)map;
	}

	internal static unsafe TreeNodeAllocatorHandle* CastToGcj(Record16_014* map)
	{
		return (TreeNodeAllocatorHandle*)map;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsSameGbo(Block8Slot088* left, Block8Slot088* right)
	{
		return *(long*)left == *(long*)right;
	}

	/// <summary>
	/// Moves the iterator forward by 32 bytes, the same stride as AdvanceGbn.
	/// </summary>
	internal static unsafe Block8Slot088* AdvanceGbo(Block8Slot088* iterator)
	{
		*(byte**)iterator += 32;
		return iterator;
	}

	internal static unsafe Block8Slot088* ConstructGboFromDy(Block8Slot088* iterator, CharSequence* element, _Container_base0* container)
	{
		*(CharSequence**)iterator = element;
		return iterator;
	}

	internal static unsafe NodeAllocator2* CastToGck(SizedNativeBlock08* storage)
	{
		return (NodeAllocator2*)storage;
	}

	/// <summary>
	/// Returns allocator untouched; nothing from other is taken over.
	/// </summary>
	internal static unsafe NodeAllocator2* AssignGck(NodeAllocator2* allocator, NodeAllocator2* other)
	{
		return allocator;
	}

	internal static unsafe ulong MaxElementCountGaj(LoadCaseStorage* storage)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe gbr* CopyGbsToGbr(SetStorage* storage, gbr* result)
	{
		*(long*)result = *(long*)storage;
		return result;
	}

	internal static unsafe IteratorDelegate* AsGcmPointer(IteratorDelegate* value)
	{
		return value;
	}

	internal static unsafe SixteenByteBlock82* CastToGcp(Record16_031* container)
	{
		return (SixteenByteBlock82*)container;
	}

	internal static unsafe NodeVectorAllocator* CastToGcq(Record16_031* container)
	{
		return (NodeVectorAllocator*)container;
	}

	internal static unsafe NodeVectorAllocator* CastToGcqView(Record16_031* container)
	{
		return (NodeVectorAllocator*)container;
	}

	/// <summary>
	/// Clear-then-copy assignment with an early return when target and source are the same object,
	/// which keeps bxsf from clearing the source before bxsh reads it.
	/// </summary>
	internal static unsafe Record16_031* AssignGbw(Record16_031* target, Record16_031* source)
	{
		if (target == source)
		{
			return target;
		}

		bxsf(target);
		bxsh(target, source);
		return target;
	}

	internal static unsafe NodeVectorAllocator* AsGcqPointer(NodeVectorAllocator* allocator, NodeVectorAllocator* other)
	{
		return allocator;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe NodeAllocator2* AssignGckFromSource(NodeAllocator2* target, NodeAllocator2* source)
	{
		return target;
	}

	/// <summary>
	/// Stores the list node pointer in the iterator and ignores the list argument, as
	/// ConstructGbaFromNode and ConstructGcuRange also do.
	/// </summary>
	internal static unsafe gbr* ConstructGbrFromNode(gbr* iterator, ListNodeStorage* node, ListAllocatorBase* list)
	{
		*(ListNodeStorage**)iterator = node;
		return iterator;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe NodeVectorAllocator* AssignGcqFromSource(NodeVectorAllocator* target, NodeVectorAllocator* source)
	{
		return target;
	}

	internal static unsafe gba* ConstructGbaFromNode(gba* iterator, ListNodeStorage* node, ListAllocatorBase* list)
	{
		*(ListNodeStorage**)iterator = node;
		return iterator;
	}

	internal static unsafe TreeIteratorPair* ConstructGcuRange(TreeIteratorPair* iterator, ListNodeStorage* node, ListAllocatorBase* list)
	{
		*(ListNodeStorage**)iterator = node;
		return iterator;
	}

	internal static unsafe MapStorageRef* CastToGceFromGcv(Block16Record014* container)
	{
		return (MapStorageRef*)container;
	}

	/// <summary>
	/// Replaces the container's first 8 bytes with the pointer that bxwx returns for the same
	/// container.
	/// </summary>
	internal static unsafe void SetGbbFromGce(Record16_037* container)
	{
		*(void**)container = bxwx((MapStorageRef*)container);
	}

	internal static unsafe IntHolder* OffsetGbeHeader(NativeBlock8_09* iterator)
	{
		return (IntHolder*)(*(byte**)iterator + 28);
	}

	internal static unsafe NodeVectorStorage* CastToGcw(gbf* container)
	{
		return (NodeVectorStorage*)container;
	}

	internal static unsafe IntCell* OffsetGbiHeader(NativeBlock8_08* iterator)
	{
		return (IntCell*)(*(byte**)iterator + 28);
	}

	internal static unsafe HashNodeAllocatorHandle* CastToGcy(NativeBlock24_562* container)
	{
		return (HashNodeAllocatorHandle*)container;
	}
}
