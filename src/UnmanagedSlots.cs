using System;
using System.Runtime.InteropServices;

/// <summary>
/// Unmanaged slots for profiling: Allocate allocates one 8-byte slot, zeroed, and Free frees it.
/// </summary>
public static class UnmanagedSlots
{
    public static IntPtr Allocate()
    {
        IntPtr handle = Marshal.AllocHGlobal(sizeof(long));
        Marshal.WriteInt64(handle, 0L);
        return handle;
    }

    public static void Free(IntPtr handle)
    {
        Marshal.FreeHGlobal(handle);
    }
}
