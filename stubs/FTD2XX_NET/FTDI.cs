// SKELETON (to be replaced): stand-in for the FTDI D2XX driver.
namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR, FT_INSUFFICIENT_RESOURCES, FT_INVALID_PARAMETER, FT_INVALID_BAUD_RATE, FT_OTHER_ERROR }
        public class FT_DATA_BITS { public const byte FT_BITS_8 = 8; }
        public class FT_STOP_BITS { public const byte FT_STOP_BITS_1 = 0; }
        public class FT_PARITY { public const byte FT_PARITY_NONE = 0; }
        public class FT_FLOW_CONTROL { public const ushort FT_FLOW_RTS_CTS = 0x0100; }
        public class FT_DEVICE_INFO_NODE { public uint Flags; public string Description; }
        public FT_STATUS GetNumberOfDevices(ref uint devcount) { return FT_STATUS.FT_OK; }
        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist) { return FT_STATUS.FT_OK; }
        public FT_STATUS OpenByDescription(string description) { return FT_STATUS.FT_OK; }
        public FT_STATUS SetBaudRate(uint baudRate) { return FT_STATUS.FT_OK; }
        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout) { return FT_STATUS.FT_OK; }
        public FT_STATUS SetDataCharacteristics(byte dataBits, byte stopBits, byte parity) { return FT_STATUS.FT_OK; }
        public FT_STATUS SetFlowControl(ushort flowControl, byte xon, byte xoff) { return FT_STATUS.FT_OK; }
        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue) { return FT_STATUS.FT_OK; }
        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead) { return FT_STATUS.FT_OK; }
        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten) { return FT_STATUS.FT_OK; }
        public FT_STATUS Close() { return FT_STATUS.FT_OK; }
    }
}
