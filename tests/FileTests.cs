/*
 * xUnit tests that fix how the io File helpers behave on real files in the application folder.
 * NewFile clears each file first, so earlier runs leave nothing behind. Relative names resolve to
 * the application folder, and the failures tested come back as false or an empty string. Config
 * storage is keyed by type.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace com.galnotia.sw.core.system.io.Tests
{
    public class FileTests
    {
        /// <summary>
        /// Its lowercased full name plus .acfg is the config file that the config test clears
        /// first.
        /// </summary>
        public class Settings
        {
            public String Name { get; set; }
        }

        /// <summary>
        /// Returns the absolute path after removing any old copy; the Delete result is ignored
        /// because the file is often absent.
        /// </summary>
        private static String NewFile(String FileName)
        {
            File.Delete(Environment.AppPath(FileName));
            return Environment.AppPath(FileName);
        }

        [Fact]
        public void WriteThenReadInTheApplicationFolder()
        {
            NewFile("write.txt");
            Assert.True(File.Write("write.txt", "hello", WriteLine: true));
            Assert.True(File.Write("write.txt", "world"));
            // Only WriteLine adds a line break and appending is the default, so exactly one
            // newline sits between the words.
            Assert.Equal("hello" + System.Environment.NewLine + "world", File.Read("write.txt"));
            Assert.True(File.Write("write.txt", "over", Append: false));
            // Append false replaces the content; the file is read directly to bypass the helper.
            Assert.Equal("over", System.IO.File.ReadAllText(Environment.AppPath("write.txt")));
        }

        [Fact]
        public async Task WriteAsyncThenReadAsync()
        {
            NewFile("async.txt");
            // The empty third argument is the folder, as in the folder test; the two flags turn on
            // appending and the trailing line break.
            Assert.True(await File.WriteAsync("async.txt", "hello", "", true, true));
            Assert.True(await File.WriteAsync("async.txt", "world"));
            Assert.Equal("hello" + System.Environment.NewLine + "world", await File.ReadAsync("async.txt"));
        }

        [Fact]
        public void WriteThenReadUnderAFolderPath()
        {
            var _Folder = Environment.AppPath("folder");
            System.IO.Directory.CreateDirectory(_Folder);
            File.Delete(System.IO.Path.Combine(_Folder, "d.txt"));
            Assert.True(File.Write("d.txt", "x", _Folder));
            Assert.Equal("x", File.Read("d.txt", _Folder));
            // Read also finds the file when the folder argument is the full file path.
            Assert.Equal("x", File.Read("d.txt", System.IO.Path.Combine(_Folder, "d.txt")));
        }

        [Fact]
        public void IsFileLockedWhileAnotherHandleHoldsIt()
        {
            var _Input = NewFile("locked.txt");
            // FileShare.None holds an exclusive handle, so the file counts as locked until the
            // using block disposes it.
            using (new System.IO.FileStream(_Input, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
            {
                Assert.True(File.IsFileLocked("locked.txt"));
            }
            Assert.False(File.IsFileLocked("locked.txt"));
        }

        [Fact]
        public void WriteOfNoContentFailsIntoTheErrorLog()
        {
            // Clearing the error log leaves only this write's message to match.
            NewFile("com.galnotia.sw.atomicerror.log");
            Assert.False(File.Write("empty.txt", ""));
            Assert.Contains("No file name or content was supplied", File.Read("com.galnotia.sw.atomicerror.log"));
        }

        [Fact]
        public void ReadOfAMissingFileIsEmpty()
        {
            NewFile("missing.txt");
            Assert.Equal("", File.Read("missing.txt"));
        }

        [Fact]
        public void DeleteCopyAndMoveOnTheGivenPaths()
        {
            var _Source = NewFile("source.txt");
            var _Copy = NewFile("copy.txt");
            var _Moved = NewFile("moved.txt");
            System.IO.File.WriteAllText(_Source, "data");
            Assert.True(File.Copy(_Source, _Copy));
            Assert.True(File.Move(_Source, _Moved));
            Assert.False(System.IO.File.Exists(_Source));
            Assert.Equal("data", System.IO.File.ReadAllText(_Moved));
            Assert.True(File.Delete(_Copy));
            Assert.False(System.IO.File.Exists(_Copy));
            // The source is gone after the move, so copy, move and delete on it all return false.
            Assert.False(File.Copy(_Source, _Copy));
            Assert.False(File.Move(_Source, _Moved));
            Assert.False(File.Delete(_Source));
        }

        [Fact]
        public void RotateShiftsTheCopiesAndDropsTheOldest()
        {
            var _Log = NewFile("rotate.log");
            System.IO.File.WriteAllText(_Log, "new");
            System.IO.File.WriteAllText(_Log + ".1", "old");
            System.IO.File.WriteAllText(_Log + ".2", "oldest");
            // With a limit of 2, .2 is dropped, .1 becomes .2 and the log becomes .1.
            Assert.True(File.Rotate(_Log, 2));
            Assert.False(System.IO.File.Exists(_Log));
            Assert.Equal("new", System.IO.File.ReadAllText(_Log + ".1"));
            Assert.Equal("old", System.IO.File.ReadAllText(_Log + ".2"));
            Assert.False(File.Rotate(_Log, 2));
            System.IO.File.WriteAllText(_Log, "new");
            // A limit of zero fails even with a current log present.
            Assert.False(File.Rotate(_Log, 0));
        }

        [Fact]
        public async Task ConfigWriteThenConfigRead()
        {
            NewFile(typeof(Settings).FullName.ToLower() + ".acfg");
            // A missing config file reads as null.
            Assert.Null(File.ConfigRead<Settings>());
            Assert.True(File.ConfigWrite(new Settings { Name = "first" }));
            Assert.True(File.ConfigWrite(new Settings { Name = "second" }));
            Assert.Equal("second", File.ConfigRead<Settings>().Name);
            Assert.True(await File.ConfigWriteAsync(new Settings { Name = "third" }));
            Assert.Equal("third", (await File.ConfigReadAsync<Settings>()).Name);
        }
    }
}
