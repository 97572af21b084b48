using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using com.galnotia.sw.core;
using Newtonsoft.Json;

namespace com.galnotia.sw.core.system.io
{
    public class File : BaseClass
    {
        #region Constants

        private const String EXT_MUTEX = ".file.mutex";

        #endregion

        #region Constructors

        public File() :base()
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

        #region File Locking

        public static Boolean IsFileLocked(String FileName, String Path = "")
        {
            Mutex MutexLock = null;
            try
            {
                #region Pre check

                if (String.IsNullOrEmpty(FileName)) throw new Exception("No file name was supplied");
                if (String.IsNullOrEmpty(Path))
                {
                }
                else
                {
                    if (Path.Contains(FileName))
                    {
                        Path = System.IO.Path.GetDirectoryName(Path);
                    }
                }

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

                    var _Input = String.IsNullOrEmpty(Path) ? Environment.AppPath(FileName) : System.IO.Path.Combine(Path, FileName);
                    try
                    {
                        using (System.IO.FileStream _FileStream = new System.IO.FileStream(_Input, System.IO.FileMode.OpenOrCreate))
                        {
                            return !_FileStream.CanWrite;
                        }
                    }
                    catch (System.IO.IOException)
                    {
                        return true;
                    }

                    #endregion
                }
                else
                {
                    return false;
                }

                #endregion
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                #region Mutex Close

                if (MutexLock != null)
                {
                    MutexLock.ReleaseMutex();
                    MutexLock.Dispose();
                }
                MutexLock = null;

                #endregion
            }
        }

        public async static Task<Boolean> IsFileLockedAsync(String FileName, String Path = "")
        {
            return await Task.Run(() => IsFileLocked(FileName, Path));
        }

        #endregion

        #region Text File Read / Write

        public static Boolean Write(String FileName,
                                    String Content,
                                    String Path = "",
                                    Boolean Append = true,
                                    Boolean WriteLine = false,
                                    System.Text.Encoding Encoding = null)
        {
            Mutex MutexLock = null;
            try
            {
                #region Pre check

                if (String.IsNullOrEmpty(FileName)
                    ||
                    String.IsNullOrEmpty(Content)) throw new Exception("No file name or content was supplied");
                if (String.IsNullOrEmpty(Path))
                {
                }
                else
                {
                    if (Path.Contains(FileName))
                    {
                        Path = System.IO.Path.GetDirectoryName(Path);
                    }
                }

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

                    using (System.IO.StreamWriter _StreamWriter = new System.IO.StreamWriter(String.IsNullOrEmpty(Path) ? Environment.AppPath(FileName) : System.IO.Path.Combine(Path, FileName), Append, Encoding ?? System.Text.Encoding.UTF8))
                    {
                        _StreamWriter.AutoFlush = true;
                        if (WriteLine)
                            _StreamWriter.WriteLine(Content);
                        else
                            _StreamWriter.Write(Content);
                        _StreamWriter.Flush();
                        _StreamWriter.Close();
                    }

                    #endregion
                }

                #endregion

                return true;
            }
            catch (Exception ex)
            {
                using (System.IO.StreamWriter _StreamWriter = new System.IO.StreamWriter(Environment.AppPath("com.galnotia.sw.atomicerror.log"), true))
                {
                    _StreamWriter.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    _StreamWriter.WriteLine("LOCATION       : com.galnotia.sw.core.system.io");
                    _StreamWriter.WriteLine("CLASS          : File()");
                    _StreamWriter.WriteLine("METHOD         : Write(String FileName, String Content, String Path = \"\", Boolean Append = true, Boolean WriteLine = false, System.Text.Encoding Encoding = null)");
                    _StreamWriter.WriteLine("TIMESTAMP UTC  : " + DateTime.UtcNow.ToString());
                    _StreamWriter.WriteLine("ERROR MSG      : " + ex.Message);
                    _StreamWriter.WriteLine("ERROR STACK    :");
                    _StreamWriter.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    _StreamWriter.WriteLine("");
                    _StreamWriter.WriteLine(ex.ToString());
                    _StreamWriter.WriteLine("");
                    _StreamWriter.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    _StreamWriter.WriteLine("END OF ERROR");
                    _StreamWriter.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    _StreamWriter.WriteLine("");
                    _StreamWriter.WriteLine("");
                    _StreamWriter.WriteLine("");
                    _StreamWriter.Flush();
                    _StreamWriter.Close();
                }
                return false;
            }
            finally
            {
                #region Mutex Close

                if (MutexLock != null)
                {
                    MutexLock.ReleaseMutex();
                    MutexLock.Dispose();
                }
                MutexLock = null;

                #endregion
            }
        }

        public async static Task<Boolean> WriteAsync(String FileName,
                                                    String Content, 
                                                    String Path = "",
                                                    Boolean Append = true,
                                                    Boolean WriteLine = false,
                                                    System.Text.Encoding Encoding = null)
        {
            Mutex MutexLock = null;
            try
            {                
                #region Pre check

                if (String.IsNullOrEmpty(FileName)
                    ||
                    String.IsNullOrEmpty(Content)) throw new Exception("No file name or content was supplied");
                if (String.IsNullOrEmpty(Path))
                {
                }
                else
                {
                    if (Path.Contains(FileName))
                    {
                        Path = System.IO.Path.GetDirectoryName(Path);
                    }
                }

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

                    using (System.IO.StreamWriter _StreamWriter = new System.IO.StreamWriter(String.IsNullOrEmpty(Path) ? Environment.AppPath(FileName) : System.IO.Path.Combine(Path, FileName), Append, Encoding ?? System.Text.Encoding.UTF8))
                    {
                        _StreamWriter.AutoFlush = true;
                        if (WriteLine)
                            _StreamWriter.WriteLine(Content);
                        else
                            _StreamWriter.Write(Content);
                        _StreamWriter.Flush();
                        _StreamWriter.Close();
                    }

                    #endregion
                }

                #endregion

                return true;
            }
            catch (Exception ex)
            {
                using (System.IO.StreamWriter _StreamWriter = new System.IO.StreamWriter(Environment.AppPath("com.galnotia.sw.atomicerror.log"), true))
                {
                    _StreamWriter.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    _StreamWriter.WriteLine("LOCATION       : com.galnotia.sw.core.system.io");
                    _StreamWriter.WriteLine("CLASS          : File()");
                    _StreamWriter.WriteLine("METHOD         : WriteAsync(String FileName, String Content, String Path = \"\", Boolean Append = true, Boolean WriteLine = false, System.Text.Encoding Encoding = null)");
                    _StreamWriter.WriteLine("TIMESTAMP UTC  : " + DateTime.UtcNow.ToString());
                    _StreamWriter.WriteLine("ERROR MSG      : " + ex.Message);
                    _StreamWriter.WriteLine("ERROR STACK    :");
                    _StreamWriter.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    _StreamWriter.WriteLine("");
                    _StreamWriter.WriteLine(ex.ToString());
                    _StreamWriter.WriteLine("");
                    _StreamWriter.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    _StreamWriter.WriteLine("END OF ERROR");
                    _StreamWriter.WriteLine("- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -");
                    _StreamWriter.WriteLine("");
                    _StreamWriter.WriteLine("");
                    _StreamWriter.WriteLine("");
                    _StreamWriter.Flush();
                    _StreamWriter.Close();
                }
                return false;
            }
            finally
            {
                #region Mutex Close

                if (MutexLock != null)
                {
                    MutexLock.ReleaseMutex();
                    MutexLock.Dispose();
                }

                #endregion
            }
        }

        public static String Read(   String FileName, 
                                    String Path = "",
                                    System.Text.Encoding Encoding = null)
        {
            Mutex MutexLock = null;
            try
            {
                #region Pre check

                if (String.IsNullOrEmpty(FileName)) throw new Exception("No file name was supplied");
                if (String.IsNullOrEmpty(Path))
                {
                    if (!System.IO.File.Exists(Environment.AppPath(FileName))) throw new Exception("The file doesn't exist");
                }
                else
                {
                    if (Path.Contains(FileName))
                    {
                        Path = System.IO.Path.GetDirectoryName(Path);
                    }
                    if (!System.IO.File.Exists(System.IO.Path.Combine(Path, FileName))) throw new Exception("The file doesn't exist");
                }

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

                    using (var _StreamReader = new System.IO.StreamReader(String.IsNullOrEmpty(Path) ? Environment.AppPath(FileName) : System.IO.Path.Combine(Path, FileName), Encoding ?? System.Text.Encoding.UTF8))
                    {
                        return _StreamReader.ReadToEnd();
                    }

                    #endregion
                }

                #endregion

                return String.Empty;
            }
            catch (Exception)
            {
                return String.Empty;
            }
            finally
            {
                #region Mutex Close

                if (MutexLock != null)
                {
                    MutexLock.ReleaseMutex();
                    MutexLock.Dispose();
                }
                MutexLock = null;

                #endregion
            }
        }

        public async static Task<String> ReadAsync( String FileName,
                                                    String Path = "",
                                                    System.Text.Encoding Encoding = null)
        {
            Mutex MutexLock = null;
            try
            {
                #region Pre check

                if (String.IsNullOrEmpty(FileName)) throw new Exception("No file name was supplied");
                if (String.IsNullOrEmpty(Path))
                {
                    if (!System.IO.File.Exists(Environment.AppPath(FileName))) throw new Exception("The file doesn't exist");
                }
                else
                {
                    if (Path.Contains(FileName))
                    {
                        Path = System.IO.Path.GetDirectoryName(Path);
                    }
                    if (!System.IO.File.Exists(System.IO.Path.Combine(Path, FileName))) throw new Exception("The file doesn't exist");
                }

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

                    using (System.IO.StreamReader _StreamReader = new System.IO.StreamReader(String.IsNullOrEmpty(Path) ? Environment.AppPath(FileName) : System.IO.Path.Combine(Path, FileName), Encoding ?? System.Text.Encoding.UTF8))
                    {
                        return _StreamReader.ReadToEnd();
                    }

                    #endregion
                }

                #endregion

                return String.Empty;
            }
            catch (Exception)
            {
                return String.Empty;
            }
            finally
            {
                #region Mutex Close

                if (MutexLock != null)
                {
                    MutexLock.ReleaseMutex();
                    MutexLock.Dispose();
                }

                #endregion
            }
        }

        #endregion

        #region File Deletion

        public static Boolean Delete(String FileName)
        {
            try
            {
                if (String.IsNullOrEmpty(FileName)) throw new Exception("No file name was supplied");
                if (!System.IO.File.Exists(FileName)) throw new Exception("Source file " + FileName + " does not exist. Delete failed.");
                System.IO.File.Delete(FileName);
                return !System.IO.File.Exists(FileName);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async static Task<Boolean> DeleteAsync(String FileName)
        {
            return await Task.Run(() =>
            {
                return Delete(FileName);
            });
        }

        #endregion

        #region File Copy

        public static Boolean Copy(String FileNameSource, String FileNameDestination)
        {
            try
            {
                if (String.IsNullOrEmpty(FileNameSource) || String.IsNullOrEmpty(FileNameDestination)) throw new Exception("Both source and destination file parameters must be supplied");
                if (!System.IO.File.Exists(FileNameSource)) throw new Exception("Source file " + FileNameSource + " does not exist. Copy failed.");
                System.IO.File.Copy(FileNameSource, FileNameDestination, true);
                return System.IO.File.Exists(FileNameDestination);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async static Task<Boolean> CopyAsync(String FileNameSource, String FileNameDestination)
        {
            return await Task.Run(() =>
            {
                return Copy(FileNameSource, FileNameDestination);
            });
        }

        #endregion

        #region Core Config Methods

        public static Boolean ConfigWrite<T>(T Entity)
        {
            try
            {
                if (Entity == null) throw new Exception("No object was supplied");
                return File.Write(Entity.GetType().FullName.ToLower() + ".acfg", BaseClass.Serialize<T>(Entity), "", false, false, null);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async static Task<Boolean> ConfigWriteAsync<T>(T Entity)
        {
            try
            {
                if (Entity == null) throw new Exception("No object was supplied");
                return await File.WriteAsync(Entity.GetType().FullName.ToLower() + ".acfg", await BaseClass.SerializeAsync<T>(Entity), "", false, false, null);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public static T ConfigRead<T>()
        {
            try
            {
                var _Output = File.Read(typeof(T).FullName.ToLower() + ".acfg");
                return BaseClass.Deserialize<T>(_Output);
            }
            catch (Exception)
            {
                return default(T);
            }
            finally
            {
            }
        }

        public async static Task<T> ConfigReadAsync<T>()
        {
            try
            {
                var _Output = await File.ReadAsync(typeof(T).FullName.ToLower() + ".acfg");
                return await BaseClass.DeserializeAsync<T>(_Output);
            }
            catch (Exception)
            {
                return default(T);
            }
            finally
            {
            }
        }

        #endregion

        #region File Move and Rotate

        public static Boolean Move(String FileNameSource, String FileNameDestination)
        {
            try
            {
                if (String.IsNullOrEmpty(FileNameSource) || String.IsNullOrEmpty(FileNameDestination)) throw new Exception("Both source and destination file parameters must be supplied");
                if (!System.IO.File.Exists(FileNameSource)) throw new Exception("Source file " + FileNameSource + " does not exist. Move failed.");
                if (System.IO.File.Exists(FileNameDestination)) System.IO.File.Delete(FileNameDestination);
                System.IO.File.Move(FileNameSource, FileNameDestination);
                return System.IO.File.Exists(FileNameDestination);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async static Task<Boolean> MoveAsync(String FileNameSource, String FileNameDestination)
        {
            try
            {
                return await Task.Run(() =>
                {
                    return Move(FileNameSource, FileNameDestination);
                });
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public static Boolean Rotate(String FileName, Int32 ShadowCopies)
        {
            try
            {
                if (String.IsNullOrEmpty(FileName)) throw new Exception("No file name was supplied");
                if (ShadowCopies < 1) throw new Exception("Shadow copies must be greater/equal 1");
                if (System.IO.File.Exists(FileName))
                {
                    if (System.IO.File.Exists(FileName + "." + ShadowCopies.ToString()))
                    {
                        System.IO.File.Delete(FileName + "." + ShadowCopies.ToString());
                    }
                    for (int i = ShadowCopies - 1; i > 0; i--)
                    {
                        if (System.IO.File.Exists(FileName + "." + i.ToString()))
                        {
                            System.IO.File.Move(FileName + "." + i.ToString(), FileName + "." + (i + 1).ToString());
                        }
                    }
                    if (System.IO.File.Exists(FileName))
                    {
                        System.IO.File.Move(FileName, FileName + ".1");
                        System.IO.File.Delete(FileName);
                    }
                    return true;
                }
                throw new Exception("File name " + FileName + " doesnt exist. Rotation not possible.");
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        public async static Task<Boolean> RotateAsync(String FileName, Int32 ShadowCopies)
        {
            try
            {
                return await Task.Run(() =>
                {
                    return Rotate(FileName, ShadowCopies);
                });
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
            }
        }

        #endregion

        #endregion
    }
}
