using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;

namespace Jalrono.Util {
    /// <summary>
    /// All members are static. Each method reads or writes whole files.
    /// </summary>
    public class Compression {

        /// <summary>        
        /// Uses the .Net GZipStream to compress data into a file.
        /// </summary>
        /// <param name="inputFilePath">The file to compress</param>
        /// <param name="outputFilePath">The compressed output file</param>
        public static void GZipFile(string inputFilePath, string outputFilePath) {
            // FileShare.ReadWrite lets a file that another process still has open for writing be
            // read. The whole input is held in memory.
            FileStream inputFileStream = new FileStream(inputFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            FileStream outputFileStream = new FileStream(outputFilePath, FileMode.Create);
            MemoryStream compressionMemoryStream = new MemoryStream();
            byte[] inputByteArray = new byte[inputFileStream.Length];
            inputFileStream.Read(inputByteArray, 0, inputByteArray.Length);
            inputFileStream.Close();
            inputFileStream.Dispose();

            // The gzip trailer is only written when the GZipStream is closed, so ToArray must come
            // after Close. leaveOpen keeps the memory stream usable.
            GZipStream zipStream = new GZipStream(compressionMemoryStream, CompressionMode.Compress, true);
            zipStream.Write(inputByteArray, 0, inputByteArray.Length);
            zipStream.Close();
            zipStream.Dispose();

            inputByteArray = compressionMemoryStream.ToArray();
            outputFileStream.Write(inputByteArray, 0, inputByteArray.Length);
            outputFileStream.Close();
            outputFileStream.Dispose();

            compressionMemoryStream.Close();
            compressionMemoryStream.Dispose();

        }
        /// <summary>
        /// Uses the .Net GZipStream to uncompress a file.
        /// </summary>
        /// <param name="inputFilePath">The file to uncompress</param>
        /// <param name="outputFilePath">The uncompressed output file</param>
        public static void UnGZipFile(string inputFilePath, string outputFilePath) {
            // FileMode.Open without an access argument opens for read and write. The input
            // therefore needs write permission and cannot be open for writing elsewhere.
            FileStream inputFileStream = new FileStream(inputFilePath, FileMode.Open);
            FileStream outputFileStream = new FileStream(outputFilePath, FileMode.Create);
            MemoryStream compressionMemoryStream = new MemoryStream();
            byte[] inputByteArray = new byte[inputFileStream.Length];
            inputFileStream.Read(inputByteArray, 0, inputByteArray.Length);
            inputFileStream.Close();
            inputFileStream.Dispose();

            GZipStream zipStream = new GZipStream(new MemoryStream(inputByteArray), CompressionMode.Decompress);
            // The full decompressed output is buffered in memory before anything is written.
            zipStream.CopyTo(compressionMemoryStream);
            zipStream.Close();
            zipStream.Dispose();

            inputByteArray = compressionMemoryStream.ToArray();
            outputFileStream.Write(inputByteArray, 0, inputByteArray.Length);
            outputFileStream.Close();
            outputFileStream.Dispose();

            compressionMemoryStream.Close();
            compressionMemoryStream.Dispose();

        }

        /// <summary>
        /// Compresses all files matching the file specification (*.*, *.txt, etc.) using the SharpZipLib
        /// library into the output file path.
        /// </summary>
        /// <param name="inputFileSpecifier">The folder containing the files to compress.</param>
        /// <param name="outputFilePath">The entire filepath and filename of the output file.</param>
        /// <param name="compressionLevel">The level of compression to use for the file.</param>
        public static void ZipFile(string inputFileSpecifier, string outputFilePath, int compressionLevel) {

            // 'inputDirectory' is the directory containing the files to compress
            // 'inputFileFilter' is set to something like "*.txt" or "*.lvproj"
            // A specifier with no folder part, such as "*.txt", has an empty directory name and
            // means the current directory.
            string inputDirectory = System.IO.Path.GetDirectoryName(inputFileSpecifier);
            if (inputDirectory == string.Empty) {
                inputDirectory = ".";
            }
            string inputFileFilter = System.IO.Path.GetFileName(inputFileSpecifier);

            // If using a file specifier, read all of the files (in the current directory)
            // that match the specifier. If the string passed in is just a file (with no 
            // wildcards) then just add that file.
            string[] filenames;
            // Wildcards take effect only in the file-name part. GetFiles searches that one folder,
            // not subfolders. When nothing matches the array is empty and no zip is created.
            if (inputFileSpecifier.Contains("?") || inputFileSpecifier.Contains("*")) {
                filenames = Directory.GetFiles(inputDirectory, inputFileFilter);
            }
            else {
                filenames = new[] {inputFileSpecifier};
            }

            ZipFiles(filenames, outputFilePath, compressionLevel);
        }

        /// <summary>
        /// Compresses all files listed in the "files" parameter into the specified output file location.
        /// </summary>
        /// <param name="files"></param>
        /// <param name="outputFilePath">The entire filepath and filename of the output file.</param>
        /// <param name="compressionLevel">The level of compression to use for the file.</param>
        public static void ZipFiles(string[] files, string outputFilePath, int compressionLevel) {
            // An empty list creates no output file at all.
            if (files.Length > 0) {
	            // SharpZipLib levels run from 0 (store) to 9 (best compression).
	            using (ZipOutputStream s = new ZipOutputStream(File.Create(outputFilePath))) {
		            // Set the level of compression to use for the files.
		            s.SetLevel(compressionLevel);

		            // 'Buffer' is used to declare a subset of data being sent into the compression library.
		            byte[] buffer = new byte[0x1000];

		            foreach (var fileName in files) {
			            // Create a new ZipEntry (file) and add it to the output file.
			            var entry = new ZipEntry(System.IO.Path.GetFileName(fileName));
			            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				            // Size is set before PutNextEntry so the entry header carries it. The
				            // timestamp is the time of zipping, not the file's own date.
				            entry.Size = fs.Length;
				            entry.DateTime = DateTime.Now;
				            s.PutNextEntry(entry);
				            fs.Seek(0, SeekOrigin.Begin);

				            // Copy from the input file to the output stream...
				            int sourceBytes;
				            // The last pass reads 0 bytes and writes nothing.
				            do {
					            sourceBytes = fs.Read(buffer, 0, buffer.Length);
					            s.Write(buffer, 0, sourceBytes);
				            } while (sourceBytes > 0);
			            }
		            }
		            s.Finish();
		            s.Close();
	            }
            }
        }
        /// <summary>
        /// Uses the SharpZipLib library to unzip a compressed file to the specified location.
        /// </summary>
        /// <param name="inputFilePath">The entire filepath and filename of the input (compressed) file.</param>
        /// <param name="outputPath">The folder to write the compressed files to.</param>
        public static void UnZipFile(string inputFilePath, string outputPath) {
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(inputFilePath))) {
                if (!Directory.Exists(outputPath)) {
                    Directory.CreateDirectory(outputPath);
                }
                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null) {
                    // Folder structure is flattened to the last path segment, so a later entry
                    // with the same name overwrites an earlier one and folder entries themselves
                    // write nothing. An existing output folder is reused.
                    if (theEntry.IsDirectory) {
                        continue;
                    }
                    using (var streamWriter = File.Create(System.IO.Path.Combine(outputPath, System.IO.Path.GetFileName(theEntry.Name)))) {
                        byte[] data = new byte[0x1000];
                        int size = s.Read(data, 0, data.Length);
                        while (0 < size) {
                            streamWriter.Write(data, 0, size);
                            size = s.Read(data, 0, data.Length);
                        }
                    }
                }
            }
        }
    }
}
