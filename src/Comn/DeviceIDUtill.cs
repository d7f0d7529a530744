/*
 * Derives a device identifier from hardware properties read through WMI and returns what
 * EncUtill.getSha256 computes from them. GetID appends, in this order, the first non-empty product
 * UUID, processor ID, disk drive serial number and BIOS version. GetOldID appends at most the
 * first four characters of the processor ID, disk drive Signature and BIOS version. The parts are
 * joined with no separator, and a WMI class that yields no non-empty value adds nothing. The two
 * methods read different properties, so they give different identifiers for one machine, and any
 * change to the queries, their order or the truncation changes the result.
 */
using System.Linq;
using System.Management;
using System.Text;

namespace EVTELIN.Src.Comn {
    public class DeviceIDUtill {
                
        /// <summary>
        /// Each query is enumerated only until its first instance with a non-empty value, so on a
        /// machine with several disks the serial used is that of the first drive WMI lists with
        /// one.
        /// </summary>
        public static string GetID() {
            StringBuilder stringBuilder = new StringBuilder();
            ManagementObjectSearcher findUniqueID = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystemProduct");
            var queryCollection = findUniqueID.Get();
            foreach (ManagementObject mo in queryCollection) {
                // The property is found by name among the instance's properties; a missing
                // property or a null value becomes "", which the loop treats as absent before it
                // moves to the next instance.
                string UUID = mo.Properties.Cast<PropertyData>().FirstOrDefault(p => p.Name == "UUID")?.Value?.ToString() ?? "";
                if (string.IsNullOrEmpty(UUID)) {
                    continue;
                } else {
                    stringBuilder.Append(UUID);
                    break;
                }                
            }

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            var cpuCollection = searcher.Get();           
            foreach (ManagementObject mo in cpuCollection) {
                string Id = mo.Properties.Cast<PropertyData>().FirstOrDefault(p => p.Name == "ProcessorId")?.Value?.ToString() ?? "";
                if (string.IsNullOrEmpty(Id)) {
                    continue;
                } else {
                    stringBuilder.Append(Id);
                    break;
                }
            }

            ManagementObjectSearcher driveSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            var driveCollection = driveSearcher.Get();
            foreach (ManagementObject mo in driveCollection) {
                string id = mo.Properties.Cast<PropertyData>().FirstOrDefault(p => p.Name == "SerialNumber")?.Value?.ToString() ?? "";
                if (string.IsNullOrEmpty(id)) {
                    continue;
                } else {
                    stringBuilder.Append(id);
                    break;
                }
            }

            ManagementObjectSearcher biosSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");
            var biosCollection = biosSearcher.Get();
            foreach (ManagementObject mo in biosCollection) {
                string id = mo.Properties.Cast<PropertyData>().FirstOrDefault(p => p.Name == "Version")?.Value?.ToString() ?? "";
                if (string.IsNullOrEmpty(id)) {
                    continue;
                } else {
                    stringBuilder.Append(id);
                    break;
                }
            }

            // The whole concatenation, UUID then processor ID then serial then BIOS version, is
            // passed as one string to EncUtill.getSha256.
            string deviceID = EncUtill.getSha256(stringBuilder.ToString());
            return deviceID;
        }

        /// <summary>
        /// Unlike GetID, skips the product UUID, reads the disk Signature instead of SerialNumber,
        /// and truncates every part.
        /// </summary>
        public static string GetOldID() {
            StringBuilder stringBuilder = new StringBuilder();
                        
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            var cpuCollection = searcher.Get();
            foreach (ManagementObject mo in cpuCollection) {
                string Id = mo.Properties.Cast<PropertyData>().FirstOrDefault(p => p.Name == "ProcessorId")?.Value?.ToString() ?? "";
                if (string.IsNullOrEmpty(Id)) {
                    continue;
                } else {
                    // Takes at most four characters: "ABCDEF" adds "ABCD", while "AB" adds "AB"
                    // whole with no padding.
                    int length = Id.Length >= 4 ? 4 : Id.Length;
                    stringBuilder.Append(Id.Substring(0, length));
                    break;
                }
            }

            ManagementObjectSearcher driveSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            var driveCollection = driveSearcher.Get();
            foreach (ManagementObject mo in driveCollection) {
                // Signature is converted with ToString, so a numeric signature such as 123456789
                // adds its first four digits, "1234".
                string id = mo.Properties.Cast<PropertyData>().FirstOrDefault(p => p.Name == "Signature")?.Value?.ToString() ?? "";
                if (string.IsNullOrEmpty(id)) {
                    continue;
                } else {
                    int length = id.Length >= 4 ? 4 : id.Length;
                    stringBuilder.Append(id.Substring(0, length));
                    break;
                }
            }

            ManagementObjectSearcher biosSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");
            var biosCollection = biosSearcher.Get();
            foreach (ManagementObject mo in biosCollection) {
                string id = mo.Properties.Cast<PropertyData>().FirstOrDefault(p => p.Name == "Version")?.Value?.ToString() ?? "";
                if (string.IsNullOrEmpty(id)) {
                    continue;
                } else {
                    int length = id.Length >= 4 ? 4 : id.Length;
                    stringBuilder.Append(id.Substring(0, length));
                    break;
                }
            }

            string deviceID = EncUtill.getSha256(stringBuilder.ToString());
            return deviceID;
        }
    }
}
