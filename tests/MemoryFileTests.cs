/*
 * Checks the named memory-file store. Text stays readable after a forced collection, unknown names
 * read as null and empty text is refused. A long text followed by a short one reads back exactly,
 * and objects round-trip through the typed Write and Read.
 */
using System;
using Xunit;

namespace com.galnotia.sw.core.system.io.Tests
{
    public class MemoryFileTests
    {
        public class Point
        {
            public Int32 X { get; set; }
            public Int32 Y { get; set; }
        }

        [Fact]
        public void WriteThenReadText()
        {
            Assert.True(MemoryFile.Write("shared", "hello"));
            // Forcing collection and finalizers shows the stored value does not depend on a live
            // local reference.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal("hello", MemoryFile.Read("shared"));
            Assert.Null(MemoryFile.Read("never.written"));
            Assert.False(MemoryFile.Write("shared", ""));
            var Text = "first line\n" + new String('x', 5000);
            Assert.True(MemoryFile.Write("shared", Text));
            Assert.Equal(Text, MemoryFile.Read("shared"));
            Assert.True(MemoryFile.Write("shared", "hello"));
            Assert.Equal("hello", MemoryFile.Read("shared"));
        }

        [Fact]
        public void WriteThenReadAnObject()
        {
            Assert.True(MemoryFile.Write(new Point { X = 3, Y = 4 }));
            var _Point = MemoryFile.Read<Point>();
            Assert.Equal(3, _Point.X);
            Assert.Equal(4, _Point.Y);
        }
    }
}
