/*
 * Opens and talks to a USB device through the FTD2XX_NET driver. The constructor calls ftd2, which
 * looks for a device whose description exactly matches the given text, opens it at 460800 baud and
 * sets its timeouts. fReceiveUSBBuffer reads whatever bytes are queued, and SendProtecol writes a
 * whole buffer. On a failed read or write, both clear linkDevice and close the handle unless the
 * driver says it was not opened. ftd2 can then be called again to reopen the device.
 */
using FT_HANDLE = System.UInt32;
using System;
using System.Threading;

namespace HRV_alpha
{
    public class FTDIClass
    {
        public FTD2XX_NET.FTDI device;
        /// <summary>
        /// True only after ftd2 opens a device; cleared by ftd2 at its start and by any failed read
        /// or write.
        /// </summary>
        public bool linkDevice;
        public bool status;
        public string strError;
        public bool bSignalProcessing;

        public FTDIClass(string des)
        {
            // linkDevice is still false here, so ftd2 always runs and device is never null after
            // construction.
            if (!linkDevice)
            {
                status = ftd2(des);
            }
        }

        public bool fReceiveUSBBuffer(ref byte[] lbuffer ,ref uint lpBytesReturned)
        {
            UInt32 queueNum = 0;
            FTD2XX_NET.FTDI.FT_STATUS ftResult = device.GetRxBytesAvailable(ref queueNum);

            // The buffer is sized from the count taken before this pause, so bytes that arrive
            // during the pause stay queued for a later call.
            Thread.Sleep(10);

            // Because lbuffer is passed by ref, the caller's array is replaced; with nothing
            // queued it becomes an empty array.
            lbuffer = new Byte[queueNum];
            ftResult = device.Read(lbuffer, queueNum, ref lpBytesReturned);

            if (ftResult == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return true;
            }
            else
            {
                // Any failed read marks the link as down and closes the device handle, unless
                // the driver reports it as not opened, so that ftd2 can open it again.
                linkDevice = false;
                if (ftResult != FTD2XX_NET.FTDI.FT_STATUS.FT_DEVICE_NOT_OPENED)
                {
                    ftResult = device.Close();
                }
                return false;
            }
        }

        public bool SendProtecol(byte[] lpBuffer, ref string error)
        {
            UInt32 queueNum = 0;
            FTD2XX_NET.FTDI.FT_STATUS ftResult = device.Write(lpBuffer, lpBuffer.Length, ref queueNum);

            if (ftResult == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
            {
                return true;
            }
            else
            {
                // The error text is written only on failure; on success the caller's string is
                // left unchanged.
                error = "上位机发送命令失败";
                linkDevice = false;
                if (ftResult != FTD2XX_NET.FTDI.FT_STATUS.FT_DEVICE_NOT_OPENED)
                {
                    ftResult = device.Close();
                }
                return false;
            }
        }

        public bool ftd2(string des)
        {
            device = new FTD2XX_NET.FTDI();
            UInt32 devNum = 0;
            linkDevice = false;

            FTD2XX_NET.FTDI.FT_STATUS ftamessage = device.GetNumberOfDevices(ref devNum);
            if ((ftamessage == FTD2XX_NET.FTDI.FT_STATUS.FT_OK) && (devNum != 0))
            {
                FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftDevList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[devNum];
                ftamessage = device.GetDeviceList(ftDevList);
                if (ftamessage == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    for (int i = 0; i < devNum; i++)
                    {
                        // Devices are checked in list order, and the first match that opens ends
                        // the search.
                        if (ftDevList[i].Description.ToString() == des)
                        {
                            // A match whose Flags equal 1 is treated as already open, and the
                            // search moves on.
                            if (ftDevList[i].Flags == 1)
                            {
                                strError = "Device already opened.";
                            }
                            else
                            {
                                ftamessage = device.OpenByDescription(ftDevList[i].Description.ToString());
                                if (ftamessage == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                                {
                                    linkDevice = true;
                                    // The results of these two settings are not checked. The
                                    // timeouts are 1000 ms for reads and 5000 ms for writes.
                                    device.SetBaudRate(460800);  
                                    device.SetTimeouts(1000, 5000);
                                    return true;
                                }
                                else
                                {
                                    strError = string.Format("打开{0}失败,{1}", ftDevList[i].Description, ftamessage);
                                }
                            }
                        }
                    }
                }
            }

            if (ftamessage == FTD2XX_NET.FTDI.FT_STATUS.FT_DEVICE_NOT_OPENED)
            {
                device.Close();
            }
            return false;
        }
    }
}
