/*
 * Stores one block's size and starting LBA as two independently settable values, with no checks
 * between them.
 */
namespace LibScanner
{
    public class EOF
    {
        //ブロックサイズ
        private uint _blockSize;
        //ブロック先頭アドレス（LBA）
        private int _blockAddr;

        public uint BlockSize
        {
            get
            {
                return _blockSize;
            }

            set
            {
                _blockSize = value;
            }
        }

        /// <summary>
        /// Being a signed int, a negative address is stored as given, unlike the unsigned size.
        /// </summary>
        public int BlockAddr
        {
            get
            {
                return _blockAddr;
            }

            set
            {
                _blockAddr = value;
            }
        }
    }
}
