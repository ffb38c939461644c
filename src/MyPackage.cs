using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace Package
{
    public class MyPackage
    {
        /// <summary>
        /// Packs the files into one zip, each under its own name (the part after the last '\' or
        /// '/'), at the given level (0 stores), encrypted when a password is given. Returns false
        /// with the reason in message when a file cannot be read or the zip cannot be written.
        /// </summary>
        public static bool Pack11(string[] files, string zipFile, int level, string password, out string message)
        {
            message = "";
            try
            {
                using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipFile)))
                {
                    zip.SetLevel(level);
                    if (!string.IsNullOrEmpty(password)) zip.Password = password;
                    foreach (string file in files)
                    {
                        byte[] data = File.ReadAllBytes(file);
                        ZipEntry entry = new ZipEntry(file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1));
                        entry.DateTime = File.GetLastWriteTime(file);
                        entry.Size = data.Length;
                        if (level == 0)
                        {
                            Crc32 crc = new Crc32();
                            crc.Update(data);
                            entry.Crc = crc.Value;
                            entry.CompressionMethod = CompressionMethod.Stored;
                        }
                        zip.PutNextEntry(entry);
                        zip.Write(data, 0, data.Length);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                message = "备份失败：" + ex.Message;
                return false;
            }
        }
    }
}
