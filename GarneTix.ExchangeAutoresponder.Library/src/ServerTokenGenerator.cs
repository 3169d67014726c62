/*
 * Derives a machine token from the first processor's id and the C: volume serial number, both read
 * through WMI. The two strings are joined, hashed with SHA-1, folded down to five bytes and
 * printed as hexadecimal groups. If a WMI lookup fails, it falls back to fixed text, and the
 * property recomputes the token on every read.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class ServerTokenGenerator
    {
        public string ServerToken
        {
            get
            {
                string cpu = GetCPUId();
                string hdd = GetHDDId();

                string all = string.Format("{0}{1}", cpu, hdd);

                /// convert to sha1
                try
                {
                    SHA1 sha = new SHA1CryptoServiceProvider();
                    byte[] hashedk = sha.ComputeHash(Encoding.UTF8.GetBytes(all));
                    // SHA-1 gives 20 bytes, so the folded array holds 5; each output byte is the
                    // sum of four consecutive hash bytes cut to its low 8 bits, for example
                    // 200+100+10+1 = 311, which becomes 55.
                    byte[] hashedcomp = new byte[hashedk.Length / 4];

                    //combine sha bytes
                    int j = 0;
                    for (int i = 0; i < hashedk.Length; i += 4)
                    {
                        int val = hashedk[i];
                        int val2 = hashedk[i + 1];
                        int val3 = hashedk[i + 2];
                        int val4 = hashedk[i + 3];

                        int b = val + val2 + val3 + val4;

                        hashedcomp[j++] = (byte)b;
                    }

                    all = ByteToString(hashedcomp);
                }
                catch
                {
                }

                // If hashing threw, all still holds the raw processor-plus-volume text.
                return all;
            }
        }

        /// <summary>
        /// Writes each byte as uppercase hex without zero padding, so 0x0A gives "A", and adds a
        /// dash after each even-indexed byte. Bytes 1A,2B,3C,4D,5E give "1A-2B3C-4D5E" once the
        /// trailing dash is trimmed.
        /// </summary>
        string ByteToString(byte[] value)
        {
            string outp = "";
            if (value == null)
            {
                return outp;
            }

            for (int i = 0; i < value.Length; i++)
            {
                outp += string.Format("{0:X}", value[i]);
                if (i % 2 == 0)
                {
                    outp += "-";
                }
            }

            
            return outp.TrimEnd(new char[] { '-' });
        }

        string GetCPUId()
        {
            string cpuInfo = "CPU";

            try
            {

                ManagementClass mc = new ManagementClass("win32_processor");

                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {

                    // Only the first processor instance is read; a null processorID throws, and
                    // the "CPU" fallback is kept.
                    cpuInfo = mo.Properties["processorID"].Value.ToString();

                    break;
                }
            }
            catch { }

            return cpuInfo;
        }

        string GetHDDId()
        {
            string drive = "C";

            try
            {
                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + drive + ":\"");
                
                    disk.Get();

                    drive = (string)disk["VolumeSerialNumber"].ToString();
            }
            catch { }

            return drive;
        }
    }
}
