/*
 * Declares native Windows string, error and library-loading calls and C runtime calls, and builds
 * raw-pointer helpers on them that work on fixed-layout records through byte offsets. The
 * character helpers read a length at offset 20 and a capacity at offset 24. Text sits inline from
 * offset 4 while capacity is below 16, and behind a heap pointer stored at offset 4 once it is 16
 * or more. The list helpers treat offsets 4, 8 and 12 as begin, end and capacity-end addresses
 * over 28-byte elements, so counts are address differences divided by 28. Buy or Grow prepares
 * storage before data is copied in, and TidyVector or TidyString releases heap storage and resets
 * the record.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module
{
	/// <summary>
	/// MethodImplOptions.PreserveSig keeps each native signature exactly as declared, so status
	/// codes reach the caller as plain return values instead of being turned into exceptions.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* lstrcatA(sbyte* string1, sbyte* string2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int lstrcmpiA(sbyte* string1, sbyte* string2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* lstrcpyA(sbyte* destination, sbyte* source);

	/// <summary>
	/// The value describes the most recent failing Windows call on this thread, so it must be read
	/// before any other such call can overwrite it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetLastError();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint FormatMessageA(uint flags, void* source, uint messageId, uint languageId, sbyte* buffer, uint size, sbyte** arguments);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* strcat(sbyte* destination, sbyte* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint strlen(sbyte* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern sbyte* strcpy(sbyte* destination, sbyte* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern HINSTANCE__* LoadLibraryA(sbyte* fileName);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int FreeLibrary(HINSTANCE__* library);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int fclose(_iobuf* stream);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int memcmp(void* buffer1, void* buffer2, uint count);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint fread(void* buffer, uint size, uint count, _iobuf* stream);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern _iobuf* fopen(sbyte* fileName, sbyte* mode);

	/// <summary>
	/// This allocator pairs with the one-argument delete; AllocateStringArray and AllocateCharArray
	/// draw from it, and DeallocateStrings and DeallocateChars hand blocks back through delete.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* @new(uint size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void delete(void* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void es(std._String_base* stringBase);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* memcpy(void* destination, void* source, uint count);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void* memmove(void* destination, void* source, uint count);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void et(std._String_base* stringBase);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __CxxUnregisterExceptionObject(void* storage, int state);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxDetectRethrow(void* exceptionPointers);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildCatchObject);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern exception* eu(exception* self);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ev(exception* self);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ew(void* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SpecialName]
	[SuppressUnmanagedCodeSecurity]
	public static extern exception* eu(exception* self, exception* other);

	/// <summary>
	/// Frees the handle held in the static field at and clears the field, so a second call returns
	/// 0 instead of freeing the same handle again; 1 means a handle was released.
	/// </summary>
	public static int UnloadLibrary()
	{
		int result;
		if (at != null)
		{
			FreeLibrary(at);
			at = null;
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	public static void AssignChar(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	public static uint StringLength(sbyte* _First)
	{
		return strlen(_First);
	}

	/// <summary>
	/// memcpy needs source and destination not to overlap; Erase shifts text within one buffer and
	/// so uses MoveChars, which goes through memmove.
	/// </summary>
	public static sbyte* CopyChars(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		void* result = memcpy((void*)_First1, (void*)_First2, _Count);
		return (sbyte*)result;
	}

	public static sbyte* MoveChars(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		void* result = memmove((void*)_First1, (void*)_First2, _Count);
		return (sbyte*)result;
	}

	/// <summary>
	/// Placement form: it allocates nothing and hands back _Where as is, and the two-argument
	/// delete below matches it by doing nothing.
	/// </summary>
	public static void* @new(uint size, void* _Where)
	{
		void* result = _Where;
		return result;
	}

	public static void delete(void* pointer, void* place)
	{
	}

	/// <summary>
	/// The message text is held in the record that starts 12 bytes into the error object, and
	/// GetCString returns its inline or heap buffer.
	/// </summary>
	public static sbyte* GetErrorMessage(std.logic_error* error)
	{
		sbyte* message = GetCString((std.k*)((nint)error + 12));
		return message;
	}

	/// <summary>
	/// A null handle returns 0 and frees nothing; otherwise flag 1 makes DeleteStringVector tear
	/// down the elements and free the list record itself, so the handle is invalid afterwards.
	/// </summary>
	public static int FreeStringList(void* hlist)
	{
		int result;
		if (hlist != null)
		{
			std.s* list = (std.s*)hlist;
			if (list != null)
			{
				DeleteStringVector(list, 1u);
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Bit 1 of flags decides whether the record's own memory is freed after its contents; with 0
	/// only the contents are released and the pointer stays usable.
	/// </summary>
	public static void* DeleteStringVector(std.s* vector, uint flags)
	{
		DestroyStringVector(vector);
		if ((flags & 1u) != 0u)
		{
			delete((void*)vector);
		}
		return (void*)vector;
	}

	public static int GetStringListCount(void* hlist)
	{
		uint count;
		if (hlist != null)
		{
			std.s* list = (std.s*)hlist;
			count = GetVectorSize(list);
		}
		else
		{
			count = 0u;
		}
		return (int)count;
	}

	public static void DestroyString(std.k* str)
	{
		TidyString(str, true, 0u);
	}

	public static sbyte* GetCString(std.k* str)
	{
		sbyte* buffer = GetConstBuffer(str);
		return buffer;
	}

	/// <summary>
	/// The length is the 32-bit value at offset 20 and does not count a terminator.
	/// </summary>
	public static uint GetLength(std.k* str)
	{
		int length = *(int*)((nint)str + 20);
		return (uint)length;
	}

	public static void DestroyStringVector(std.s* vector)
	{
		TidyVector(vector);
	}

	/// <summary>
	/// A zero begin address means no block was ever bought, so the count is 0. Otherwise it is (end
	/// - begin) / 28; begin 1000 and end 1084 give 84 / 28 = 3.
	/// </summary>
	public static uint GetVectorSize(std.s* vector)
	{
		int size;
		if (*(int*)((nint)vector + 4) == 0)
		{
			size = 0;
		}
		else
		{
			size = (*(int*)((nint)vector + 8) - *(int*)((nint)vector + 4)) / 28;
		}
		return (uint)size;
	}

	/// <summary>
	/// Copies up to _Count characters of _Right, starting at _Roff, into str. The count is clamped
	/// to what remains: length 10, _Roff 4 and _Count 100 give 6 characters.
	/// </summary>
	public static std.k* Assign(std.k* str, std.k* _Right, uint _Roff, uint _Count)
	{
		if (GetLength(_Right) < _Roff)
		{
			es((std._String_base*)str);
		}
		uint count = GetLength(_Right) - _Roff;
		if (_Count < count)
		{
			count = _Count;
		}
		// When both arguments are the same record, the text is cut down in place. The tail after
		// _Roff + count is erased before the leading _Roff characters, so the first erase does not
		// shift the offsets the second one relies on.
		if ((nint)str == (nint)_Right)
		{
			Erase(str, _Roff + count, bf);
			Erase(str, 0u, _Roff);
		}
		else if (Grow(str, count, false))
		{
			// Grow returned true, so the buffer has room for count characters; they are copied to
			// its start and dc then receives the new count.
			CopyChars(GetBuffer(str), (sbyte*)((nint)GetConstBuffer(_Right) + (int)_Roff), count);
			dc(str, count);
		}
		return str;
	}

	/// <summary>
	/// The length comes from strlen, so _Ptr must be NUL-terminated.
	/// </summary>
	public static std.k* Assign(std.k* str, sbyte* _Ptr)
	{
		std.k* result = cl(str, _Ptr, StringLength(_Ptr));
		return result;
	}

	/// <summary>
	/// With _Built set and a heap buffer in use, up to _Newsize characters are copied back into the
	/// inline area at offset 4 and the heap block is freed. The capacity is then reset to 15, the
	/// inline size.
	/// </summary>
	public static void TidyString(std.k* str, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
	{
		if (_Built && 16u <= (uint)(*(int*)((nint)str + 24)))
		{
			// The heap pointer shares offset 4 with the inline characters, so it is saved here
			// before the copy overwrites it.
			sbyte* heapBuffer = (sbyte*)*(int*)((nint)str + 4);
			if (0u < _Newsize)
			{
				CopyChars((sbyte*)((nint)str + 4), heapBuffer, _Newsize);
			}
			DeallocateChars((std.t*)str, heapBuffer, (uint)(*(int*)((nint)str + 24) + 1));
		}
		*(int*)((nint)str + 24) = 15;
		dc(str, _Newsize);
	}

	/// <summary>
	/// Capacity 16 or more means offset 4 holds a heap address; below that the characters start at
	/// offset 4 itself, so capacity 15 yields str + 4.
	/// </summary>
	public static sbyte* GetConstBuffer(std.k* str)
	{
		nint buffer;
		if (16u <= (uint)(*(int*)((nint)str + 24)))
		{
			buffer = *(int*)((nint)str + 4);
		}
		else
		{
			buffer = (nint)str + 4;
		}
		return (sbyte*)buffer;
	}

	[SpecialName]
	public static std.aa* InitStringValue(std.aa* value, std.t* _Al)
	{
		InitCharAllocator((std.t*)value, _Al);
		return value;
	}

	[SpecialName]
	public static std.t* InitCharAllocator(std.t* allocator)
	{
		return allocator;
	}

	[SpecialName]
	public static std.t* InitCharAllocator(std.t* allocator, std.t* other)
	{
		return allocator;
	}

	/// <summary>
	/// Same as GetVectorSize but measured to the capacity-end address at offset 12, so it counts
	/// reserved slots rather than filled ones.
	/// </summary>
	public static uint GetVectorCapacity(std.s* vector)
	{
		int capacity;
		if (*(int*)((nint)vector + 4) == 0)
		{
			capacity = 0;
		}
		else
		{
			capacity = (*(int*)((nint)vector + 12) - *(int*)((nint)vector + 4)) / 28;
		}
		return (uint)capacity;
	}

	/// <summary>
	/// An iterator holds just the raw element address; Begin stores the address at offset 4 and End
	/// the one at offset 8.
	/// </summary>
	public static std.s.iterator* Begin(std.s* vector, std.s.iterator* iterator)
	{
		InitIterator(iterator, (std.k*)*(int*)((nint)vector + 4));
		return iterator;
	}

	public static std.s.iterator* End(std.s* vector, std.s.iterator* iterator)
	{
		InitIterator(iterator, (std.k*)*(int*)((nint)vector + 8));
		return iterator;
	}

	/// <summary>
	/// All three addresses are zeroed first, so the record is empty even if nothing gets allocated.
	/// A zero capacity returns false without allocating. Otherwise begin and end point at the new
	/// block and capacity-end lies _Capacity * 28 bytes past it; capacity 2 puts it 56 bytes on.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool Buy(std.s* vector, uint _Capacity)
	{
		*(int*)((nint)vector + 4) = 0;
		*(int*)((nint)vector + 8) = 0;
		*(int*)((nint)vector + 12) = 0;
		int result;
		if (_Capacity == 0u)
		{
			result = 0;
		}
		else
		{
			if (GetVectorMaxSize(vector) < _Capacity)
			{
				di(vector);
			}
			else
			{
				*(int*)((nint)vector + 4) = (int)AllocateStrings((std.z*)vector, _Capacity);
				*(int*)((nint)vector + 8) = *(int*)((nint)vector + 4);
				*(int*)((nint)vector + 12) = *(int*)((nint)vector + 4) + (int)_Capacity * 28;
			}
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Elements in [begin, end) are destroyed before the block is freed; zeroing the addresses
	/// afterwards lets a later TidyVector or GetVectorSize treat the list as empty.
	/// </summary>
	public static void TidyVector(std.s* vector)
	{
		if (*(int*)((nint)vector + 4) != 0)
		{
			DestroyElements(vector, (std.k*)*(int*)((nint)vector + 4), (std.k*)*(int*)((nint)vector + 8));
			DeallocateStrings((std.z*)vector, (std.k*)*(int*)((nint)vector + 4), (uint)((*(int*)((nint)vector + 12) - *(int*)((nint)vector + 4)) / 28));
		}
		*(int*)((nint)vector + 4) = 0;
		*(int*)((nint)vector + 8) = 0;
		*(int*)((nint)vector + 12) = 0;
	}

	/// <summary>
	/// Returns the address just past the filled elements: _Ptr plus _Count * 28, so 3 elements give
	/// _Ptr + 84.
	/// </summary>
	public static std.k* UninitializedFill(std.s* vector, std.k* _Ptr, uint _Count, std.k* _Val)
	{
		dy(_Ptr, _Count, _Val, (std.z*)vector);
		nint end = (nint)_Ptr + (int)(_Count * 28u);
		return (std.k*)end;
	}

	[SpecialName]
	public static std.ab* InitVectorValue(std.ab* value, std.z* _Al)
	{
		InitStringAllocator((std.z*)value, _Al);
		return value;
	}

	[SpecialName]
	public static std.z* InitStringAllocator(std.z* allocator)
	{
		return allocator;
	}

	public static std.k* Dereference(std.s.iterator* iterator)
	{
		std.k* element = DereferenceConst((std.s.const_iterator*)iterator);
		return element;
	}

	/// <summary>
	/// Removes _Count characters at _Off by moving the tail left over them. _Count is clamped to
	/// length - _Off: length 10, _Off 7 and _Count 5 give 3, and 10 - 7 - 3 = 0 tail characters
	/// move.
	/// </summary>
	public static std.k* Erase(std.k* str, uint _Off, uint _Count)
	{
		if ((uint)(*(int*)((nint)str + 20)) < _Off)
		{
			es((std._String_base*)str);
		}
		if ((uint)(*(int*)((nint)str + 20) - (int)_Off) < _Count)
		{
			_Count = (uint)(*(int*)((nint)str + 20)) - _Off;
		}
		// A zero count leaves the buffer and length untouched.
		if (0u < _Count)
		{
			MoveChars((sbyte*)((nint)GetBuffer(str) + (int)_Off), (sbyte*)((nint)GetBuffer(str) + (int)_Off + (int)_Count), (uint)(*(int*)((nint)str + 20)) - _Off - _Count);
			uint newSize = (uint)(*(int*)((nint)str + 20)) - _Count;
			dc(str, newSize);
		}
		return str;
	}

	/// <summary>
	/// Picks a storage change for _Newsize and returns true only when _Newsize is nonzero. A size
	/// above capacity calls dr with the current length. With _Trim, a size under 16 moves the text
	/// back inline, keeping the smaller of _Newsize and the length. A zero size passes 0 to dc.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool Grow(std.k* str, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
	{
		if (GetStringMaxSize(str) < _Newsize)
		{
			et((std._String_base*)str);
		}
		if ((uint)(*(int*)((nint)str + 24)) < _Newsize)
		{
			dr(str, _Newsize, (uint)(*(int*)((nint)str + 20)));
		}
		else if (_Trim && _Newsize < 16u)
		{
			uint keep;
			if (_Newsize < (uint)(*(int*)((nint)str + 20)))
			{
				keep = _Newsize;
			}
			else
			{
				keep = (uint)(*(int*)((nint)str + 20));
			}
			TidyString(str, true, keep);
		}
		else if (_Newsize == 0u)
		{
			dc(str, 0u);
		}
		return 0u < _Newsize;
	}

	/// <summary>
	/// Same inline-or-heap choice as GetConstBuffer, returning a pointer the caller writes through.
	/// </summary>
	public static sbyte* GetBuffer(std.k* str)
	{
		nint buffer;
		if (16u <= (uint)(*(int*)((nint)str + 24)))
		{
			buffer = *(int*)((nint)str + 4);
		}
		else
		{
			buffer = (nint)str + 4;
		}
		return (sbyte*)buffer;
	}

	/// <summary>
	/// The count is not consulted; delete releases the whole block.
	/// </summary>
	public static void DeallocateChars(std.t* allocator, sbyte* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	public static uint GetVectorMaxSize(std.s* vector)
	{
		return GetStringAllocatorMaxSize((std.z*)vector);
	}

	public static void DestroyElements(std.s* vector, std.k* _First, std.k* _Last)
	{
		dz(_First, _Last, (std.z*)vector);
	}

	[SpecialName]
	public static std.z* InitStringAllocator(std.z* allocator, std.z* other)
	{
		return allocator;
	}

	public static void DeallocateStrings(std.z* allocator, std.k* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	public static std.k* AllocateStrings(std.z* allocator, uint _Count)
	{
		std.k* result = AllocateStringArray(_Count, null);
		return result;
	}

	[SpecialName]
	public static std.s.iterator* InitIterator(std.s.iterator* iterator, std.k* _Ptr)
	{
		InitConstIterator((std.s.const_iterator*)iterator, _Ptr);
		return iterator;
	}

	/// <summary>
	/// The stored address moves by _Off elements of 28 bytes, so _Off -1 steps back one element.
	/// </summary>
	public static std.s.iterator* AdvanceIterator(std.s.iterator* iterator, int _Off)
	{
		*(int*)iterator = *(int*)iterator + _Off * 28;
		return iterator;
	}

	public static std.k* DereferenceConst(std.s.const_iterator* iterator)
	{
		int element = *(int*)iterator;
		return (std.k*)element;
	}

	/// <summary>
	/// Reports one less than the character allocator limit, and never less than 1; with the
	/// uint.MaxValue limit this is uint.MaxValue - 1.
	/// </summary>
	public static uint GetStringMaxSize(std.k* str)
	{
		uint allocatorMax = GetCharAllocatorMaxSize((std.t*)str);
		int maxSize;
		if (allocatorMax <= 1u)
		{
			maxSize = 1;
		}
		else
		{
			maxSize = (int)allocatorMax - 1;
		}
		return (uint)maxSize;
	}

	/// <summary>
	/// True only when _Ptr lies in [buffer, buffer + length); the position just past the last
	/// character counts as outside.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static bool IsInside(std.k* str, sbyte* _Ptr)
	{
		int inside;
		if ((nuint)(nint)_Ptr < (nuint)(nint)GetBuffer(str) || (nuint)((nint)GetBuffer(str) + *(int*)((nint)str + 20)) <= (nuint)(nint)_Ptr)
		{
			inside = 0;
		}
		else
		{
			inside = 1;
		}
		return inside != 0;
	}

	/// <summary>
	/// The constant is nonzero, so this always returns it and the fallback to 1 is never taken.
	/// </summary>
	public static uint GetStringAllocatorMaxSize(std.z* allocator)
	{
		uint count = 153391689u;
		uint maxSize;
		if (0u < count)
		{
			maxSize = count;
		}
		else
		{
			maxSize = 1u;
		}
		return maxSize;
	}

	[SpecialName]
	public static std.s.const_iterator* InitConstIterator(std.s.const_iterator* iterator, std.k* _Ptr)
	{
		*(int*)iterator = (int)_Ptr;
		return iterator;
	}

	/// <summary>
	/// The distance is in elements: addresses 56 bytes apart give 2, negative when iterator is
	/// before _Right.
	/// </summary>
	public static int IteratorDistance(std.s.const_iterator* iterator, std.s.const_iterator* _Right)
	{
		return (*(int*)iterator - *(int*)_Right) / 28;
	}

	public static sbyte* AllocateChars(std.t* allocator, uint _Count)
	{
		sbyte* result = AllocateCharArray(_Count, null);
		return result;
	}

	public static uint GetCharAllocatorMaxSize(std.t* allocator)
	{
		uint count = uint.MaxValue;
		uint maxSize;
		if (0u < count)
		{
			maxSize = count;
		}
		else
		{
			maxSize = 1u;
		}
		return maxSize;
	}

	public static std.k* UninitializedMove(std.s* vector, std.k* _First, std.k* _Last, std.k* _Ptr)
	{
		std.k* result = ei(_First, _Last, _Ptr, (std.z*)vector);
		return result;
	}

	/// <summary>
	/// Assigns _Val into each 28-byte slot in [_First, _Last). AssignString works on existing
	/// contents, so every slot must already hold a built record.
	/// </summary>
	public static void Fill(std.k* _First, std.k* _Last, std.k* _Val)
	{
		while ((nint)_First != (nint)_Last)
		{
			AssignString(_First, _Val);
			_First = (std.k*)((nint)_First + 28);
		}
	}

	/// <summary>
	/// The byte size is _Count * 28, computed in 32-bit unsigned arithmetic.
	/// </summary>
	public static std.k* AllocateStringArray(uint _Count, std.k* type)
	{
		void* memory = @new(_Count * 28u);
		return (std.k*)memory;
	}

	public static sbyte* AllocateCharArray(uint _Count, sbyte* type)
	{
		void* memory = @new(_Count);
		return (sbyte*)memory;
	}

	public static std.k* AssignString(std.k* str, std.k* _Right)
	{
		std.k* result = Assign(str, _Right);
		return result;
	}

	public static std.k* Assign(std.k* str, std.k* _Right)
	{
		std.k* result = Assign(str, _Right, 0u, uint.MaxValue);
		return result;
	}

	public static std._Nonscalar_ptr_iterator_tag GetIteratorCategory(std.k** first, std.k** last)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	public static void DestroyRange(std.k* _First, std.k* _Last, std.z* _Al, std._Nonscalar_ptr_iterator_tag category)
	{
		while ((nint)_First != (nint)_Last)
		{
			Destroy(_Al, _First);
			_First = (std.k*)((nint)_First + 28);
		}
	}

	/// <summary>
	/// Copies from the end toward _First, so a destination that overlaps the source further on is
	/// written before its source slots are read. Returns the first slot written.
	/// </summary>
	public static std.k* CopyBackward(std.k* _First, std.k* _Last, std.k* _Dest, std._Nonscalar_ptr_iterator_tag category)
	{
		while ((nint)_First != (nint)_Last)
		{
			_Last = (std.k*)((nint)_Last - 28);
			_Dest = (std.k*)((nint)_Dest - 28);
			AssignString(_Dest, _Last);
		}
		return _Dest;
	}

	public static void Construct(std.z* allocator, std.k* _Ptr, std.k* _Val)
	{
		en(_Ptr, _Val);
	}

	public static void Destroy(std.z* allocator, std.k* _Ptr)
	{
		DestroyElement(_Ptr);
	}

	public static void DestroyElement(std.k* _Ptr)
	{
		DisposeString(_Ptr, 0u);
	}

	/// <summary>
	/// Bit 1 of flags also frees the record's own memory; DestroyElement passes 0 because the
	/// memory belongs to the list block.
	/// </summary>
	public static void* DisposeString(std.k* str, uint flags)
	{
		DestroyString(str);
		if ((flags & 1u) != 0u)
		{
			delete((void*)str);
		}
		return (void*)str;
	}

	/// <summary>
	/// Null gives null; otherwise strlen bytes starting at sz are turned into a managed string.
	/// </summary>
	public static string LPSTR2String(sbyte* sz)
	{
		string result;
		if (sz != null)
		{
			int length = (int)strlen(sz);
			result = new string(sz, 0, length);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Marshal.StringToHGlobalAnsi allocates an unmanaged copy that the caller owns and releases
	/// with Marshal.FreeHGlobal; a null string gives a null pointer.
	/// </summary>
	public static sbyte* String2LPSTR(string sysstr)
	{
		IntPtr buffer = Marshal.StringToHGlobalAnsi(sysstr);
		sbyte* result = (sbyte*)buffer.ToPointer();
		return result;
	}
}
