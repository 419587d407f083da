/*
 * Pairs a file index with a file size, both unsigned 64-bit; the parameterless constructor sets
 * both to zero, and index and size read and write them without checks.
 */
namespace Velbeza.Shared
{
    public class RestoreObject
    {
        private ulong fileIndex;
        private ulong fileSize;

        public RestoreObject()
        {
            fileIndex = 0;
            fileSize = 0;
        }
        public RestoreObject(ulong i, ulong s)
        {
            fileIndex = i;
            fileSize = s;
        }
        public ulong index { set { this.fileIndex = value; } get { return this.fileIndex; } }
        public ulong size { set { this.fileSize = value; } get { return this.fileSize; } }
    }
}
