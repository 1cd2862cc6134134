using System.Reflection;

/// <summary>
/// Signature of the running assembly's strong-name key, folded into the string decoder's key.
/// </summary>
internal static class IntegrityGuard
{
    /// <summary>
    /// 64-bit FNV-1a over the assembly's public key. An unsigned assembly has no key and gives 0.
    /// </summary>
    public static long GetSignature()
    {
        byte[] publicKey = Assembly.GetExecutingAssembly().GetName().GetPublicKey();
        if (publicKey == null || publicKey.Length == 0)
        {
            return 0L;
        }
        ulong hash = 14695981039346656037UL;
        foreach (byte b in publicKey)
        {
            hash = (hash ^ b) * 1099511628211UL;
        }
        return (long)hash;
    }
}
