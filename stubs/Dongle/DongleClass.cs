// Stand-in for the USB key's COM object (Dongle.DongleClass), a device that is not rebuilt here.
// No key is ever attached: Enum finds none, and every other call answers with an error code,
// so nothing that needs the key gets past it.
namespace Dongle
{
    public class DongleClass
    {
        // The code the key's driver answers with when no key is present.
        private const uint NoKey = 0xF0000001;

        public void Enum(ref object keys, ref uint count, ref uint rtn)
        {
            keys = null;
            count = 0;
            rtn = 0;
        }

        public void Open(ref uint handle, uint index, ref uint rtn)
        {
            rtn = NoKey;
        }

        public void Close(uint handle, ref uint rtn)
        {
            rtn = NoKey;
        }

        public void VerifyPIN(uint handle, uint pinType, object pin, ref uint retryLeft, ref uint rtn)
        {
            rtn = NoKey;
        }

        public void ResetState(uint handle, ref uint rtn)
        {
            rtn = NoKey;
        }

        public void RFS(ref uint handle, ref uint rtn)
        {
            rtn = NoKey;
        }

        public void Convert_DATA_FILE_ATTR_To_Buffer(uint size, ushort readPriv, ushort writePriv, ref object attrBuf, ref uint attrLen, ref uint err)
        {
            err = NoKey;
        }

        public void CreateFile(uint handle, uint fileType, ushort fileId, object attrBuf, uint attrLen, ref uint err)
        {
            err = NoKey;
        }

        public void WriteFile(uint handle, uint fileType, ushort fileId, ushort offset, object data, uint size, ref uint err)
        {
            err = NoKey;
        }

        public void ReadFile(uint handle, ushort fileId, ushort offset, ref object data, uint size, ref uint err)
        {
            err = NoKey;
        }
    }
}
