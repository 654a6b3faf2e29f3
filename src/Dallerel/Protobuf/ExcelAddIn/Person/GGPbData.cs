/*
 * Writes a fixed address book of three Person entries to a gzip-compressed file beside the
 * executing assembly, and reads it back. SetData builds the AddressBook, serializes it into a
 * MemoryStream and hands that to CompressSerialize. GetData decompresses the same file through
 * DecompressParse and parses the bytes with AddressBook.Parser. GetData needs the file to exist
 * already, written by SetData or by another writer of the same format.
 */
using Google.Protobuf;
using Dallerel.Protobuf.ExcelAddIn.Person;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.IO.Compression;

namespace Dallerel.Protobuf.ExcelAddIn.Person
{
    public class GGPbData
    {
        /// <summary>
        /// 将数据压缩序列化
        /// </summary>
        public void SetData()
        {
            AddressBook addressBook = new AddressBook();
            addressBook.Person.Add(PersonInfo("zhangsan", 20, "男"));
            addressBook.Person.Add(PersonInfo("lisi", 20, "女"));
            addressBook.Person.Add(PersonInfo("周五", 11, "男"));

            using (MemoryStream ms = new MemoryStream())
            {
                addressBook.WriteTo(ms);

                //获取程序集所在目录
                string exefile = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                // GetData builds the same path, so the file name and separator here and there must
                // change together.
                string remfile = exefile + "\\person.data";

                //压缩
                CompressSerialize(ms, remfile);

            }
        }

        /// <summary>
        /// 将数据解压并反序列化
        /// </summary>
        public AddressBook GetData()
        {
            //获取程序集所在目录
            string exefile = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            string remfile = exefile + "\\person.data";
            // Parsing starts at position 0 because DecompressParse rewinds the stream before
            // returning it.
            return AddressBook.Parser.ParseFrom(DecompressParse(remfile));
        }

        private Person PersonInfo(string name, int age, string sex)
        {
            return new Person()
            {
                Age = age,
                Name = name,
                Sex = sex,
            };
        }

        /// <summary>
        /// 压缩序列化
        /// </summary>
        /// <param name="filePath">文件路径</param>
        private void CompressSerialize(MemoryStream ms, string filePath)
        {
            // FileMode.Create overwrites any file left by an earlier call.
            using (FileStream filestream = new FileStream(filePath, FileMode.Create))
            {
                // After WriteTo the position is at the end; without rewinding, CopyTo would copy
                // nothing and the file would hold an empty gzip stream.
                ms.Seek(0, SeekOrigin.Begin);
                // The nested using closes the gzip stream before the file stream, so its trailer
                // is flushed into the file.
                using (GZipStream zipStream = new GZipStream(filestream, CompressionMode.Compress))
                {
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.CopyTo(zipStream);
                }
            }
        }

        /// <summary>
        /// 解压并反序列化
        /// </summary>
        /// <param name="filePath">文件路径</param>
        private MemoryStream DecompressParse(string filePath)
        {
            MemoryStream ms = new MemoryStream();
            // File.OpenRead throws FileNotFoundException if SetData has not written the file yet.
            using (FileStream fs = File.OpenRead(filePath))
            {
                using (GZipStream zipStream = new GZipStream(fs, CompressionMode.Decompress))
                {
                    zipStream.CopyTo(ms);
                    // Rewound so that the parser reads from the first decompressed byte.
                    ms.Seek(0, SeekOrigin.Begin);
                }
            }
            return ms;
        }


    }
}
