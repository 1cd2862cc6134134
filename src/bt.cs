using System;
using System.Runtime.InteropServices;

/// <summary>
/// Unmanaged slots for profiling: byd allocates one 8-byte slot, zeroed, and byf frees it.
/// </summary>
public static class bt
{
    public static IntPtr byd()
    {
        IntPtr handle = Marshal.AllocHGlobal(sizeof(long));
        Marshal.WriteInt64(handle, 0L);
        return handle;
    }

    public static void byf(IntPtr handle)
    {
        Marshal.FreeHGlobal(handle);
    }
}
