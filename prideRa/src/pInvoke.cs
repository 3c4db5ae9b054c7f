using Microsoft.Win32;

namespace prideRa
{
    /// <summary>
    /// Values read from the operating system.
    /// </summary>
    public class pInvoke
    {
        /// <summary>
        /// The product id Windows keeps for this installation, or null when none is recorded.
        /// </summary>
        public static string GetProductKey()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                return key == null ? null : key.GetValue("ProductId") as string;
            }
        }
    }
}
