using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using com.galnotia.sw.core;
using Newtonsoft.Json;

namespace com.galnotia.sw.core.system.io
{
    public class MemoryFile : BaseClass
    {
        #region Constants

        private const String EXT_MUTEX = ".memory.mutex";

        private const String EXT_MMF = ".mmf";

        #endregion

        #region Fields

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<String, System.IO.MemoryMappedFiles.MemoryMappedFile> MemoryMappedFiles = new System.Collections.Concurrent.ConcurrentDictionary<String, System.IO.MemoryMappedFiles.MemoryMappedFile>();

        #endregion

        #region Constructors

        public MemoryFile() :base()
        {
            try
            {
                
            }
            catch (Exception)
            {
#if DEBUG
                System.Diagnostics.Debugger.Break();
#endif
            }
            finally
            {

            }
        }

        #endregion
                
        #region Public Methods

        #region Memory Read / Write

        public static Boolean Write(String FileName,
                                    String Content)
        {
            Mutex MutexLock = null;
            System.IO.MemoryMappedFiles.MemoryMappedFile MemoryMappedFile = null;
            System.IO.StreamWriter MemoryMappedFileStream = null;
            try
            {
                #region Pre check

                if (String.IsNullOrEmpty(FileName)
                    ||
                    String.IsNullOrEmpty(Content)) throw new Exception("No file name or content was supplied");

                #endregion

                #region Mutex init

                try
                {
                    MutexLock = Mutex.OpenExisting(@"Global\" + FileName.ToLower() + EXT_MUTEX);
                }
                catch (Exception)
                {
                    MutexLock = new Mutex(false, @"Global\" + FileName.ToLower() + EXT_MUTEX);
                }
                if (MutexLock.WaitOne())
                {
                    #region Real Lock

                    if (MemoryMappedFiles.TryRemove(FileName.ToLower(), out MemoryMappedFile)) MemoryMappedFile.Dispose();
                    MemoryMappedFile = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateOrOpen(FileName.ToLower() + EXT_MMF, System.Text.Encoding.UTF8.GetByteCount(Content) + 1);
                    MemoryMappedFiles[FileName.ToLower()] = MemoryMappedFile;
                    MemoryMappedFileStream = new System.IO.StreamWriter(MemoryMappedFile.CreateViewStream());
                    MemoryMappedFileStream.Write(Content + '\0');
                    MemoryMappedFileStream.Close();

                    #endregion
                }

                #endregion

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                #region Disposing

                MemoryMappedFile = null;

                if (MutexLock != null)
                {
                    MutexLock.ReleaseMutex();
                    MutexLock.Dispose();
                }
                if (MemoryMappedFileStream != null)
                {
                    MemoryMappedFileStream.Close();
                    MemoryMappedFileStream.Dispose();
                }
                MutexLock = null;

                #endregion
            }
        }

        public async static Task<Boolean> WriteAsync(   String FileName,
                                                        String Content)
        {
            return await Task.Run(() =>
            {
                return Write(FileName, Content);
            });
        }

        public static Boolean Write<T>(T Data)
        {
            try
            {
                if (Data == null) throw new Exception("No data submited");
                return Write(typeof(T).FullName.ToLower(), BaseClass.Serialize<T>(Data));
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                
            }
        }

        public async static Task<Boolean> WriteAsync<T>(T Data)
        {
            return await Task.Run(() =>
            {
                return Write<T>(Data);
            });
        }
        
        public static String Read(  String FileName)
        {
            Mutex MutexLock = null;
            System.IO.StreamReader _StreamReader = null;
            try
            {
                #region Mutex init

                try
                {
                    MutexLock = Mutex.OpenExisting(@"Global\" + FileName.ToLower() + EXT_MUTEX);
                }
                catch (Exception)
                {
                    MutexLock = new Mutex(false, @"Global\" + FileName.ToLower() + EXT_MUTEX);
                }
                if (MutexLock.WaitOne())
                {
                    #region Real Lock

                    using (var MM_File = System.IO.MemoryMappedFiles.MemoryMappedFile.OpenExisting(FileName.ToLower() + EXT_MMF))
                    {
                        _StreamReader = new System.IO.StreamReader(MM_File.CreateViewStream());
                        return _StreamReader.ReadToEnd().Split('\0')[0];
                    }

                    #endregion
                }

                #endregion

                return null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                #region Disposing

                if (MutexLock != null)
                {
                    MutexLock.ReleaseMutex();
                    MutexLock.Dispose();
                }
                if (_StreamReader != null)
                {
                    _StreamReader.Close();
                    _StreamReader.Dispose();
                }
                MutexLock = null;

                #endregion
            }
        }

        public async static Task<String> ReadAsync(String FileName)
        {
            return await Task.Run(() =>
            {
                return Read(FileName);
            });
        }

        public static T Read<T>()
        {
            try
            {
                return BaseClass.Deserialize<T>(Read(typeof(T).FullName.ToLower()));
            }
            catch (Exception)
            {
                return default(T);
            }
            finally
            {
                
            }
        }

        public async static Task<T> ReadAsync<T>()
        {
            return await Task.Run(() =>
            {
                return Read<T>();
            });
        }

        #endregion

        #endregion
    }
}
