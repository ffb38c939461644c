// Stands in for the USB serial driver's .NET wrapper (FTD2XX_NET.FTDI) and for the ECG-01A device
// behind it, with only the members that ft245, getData and FTDIClass call.
// The attached devices are listed by the environment variable HRV_FTDI_DEVICES: descriptions
// separated by commas (e.g. "ECG-01A,HRV-01A"); unset means one "ECG-01A", empty (or blank)
// means none.
// After the start command (55 55 01 01, 9 bytes) an opened device delivers, by elapsed time, 500
// frames a second of 55 55 b2 b1 b0 AA AA: a 24-bit signed sample, top byte first, of a simulated
// ECG in counts = millivolts * 16777216 * 5.5 / 5000. The stop command (55 55 01 00) ends it.
using System;
using System.Collections.Generic;
using System.Diagnostics;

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

        const int Rate = 500;
        bool opened;
        bool running;
        Stopwatch clock = new Stopwatch();
        long sent;                          // frames made since the start command
        Queue<byte> rx = new Queue<byte>(); // bytes waiting to be read
        double beat, rr = 0.8;              // start and length of the current simulated beat, s
        int beats;

        static string[] Attached()
        {
            string list = Environment.GetEnvironmentVariable("HRV_FTDI_DEVICES");
            if (list == null) return new string[] { "ECG-01A" };
            List<string> names = new List<string>();
            foreach (string name in list.Split(','))
                if (name.Trim() != "") names.Add(name.Trim());
            return names.ToArray();
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)Attached().Length;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            string[] names = Attached();
            for (int i = 0; i < devicelist.Length && i < names.Length; i++)
                devicelist[i] = new FT_DEVICE_INFO_NODE { Description = names[i], Flags = 0 };
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenByDescription(string description)
        {
            if (Array.IndexOf(Attached(), description) < 0) return FT_STATUS.FT_DEVICE_NOT_FOUND;
            opened = true;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint baudRate) { return Status(); }
        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout) { return Status(); }
        public FT_STATUS SetDataCharacteristics(byte dataBits, byte stopBits, byte parity) { return Status(); }
        public FT_STATUS SetFlowControl(ushort flowControl, byte xon, byte xoff) { return Status(); }

        // Virtual, as Read and Write, so that a test can hand in frames or a failing link.
        public virtual FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            if (!opened) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            Deliver();
            rxQueue = (uint)rx.Count;
            return FT_STATUS.FT_OK;
        }

        public virtual FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            if (!opened) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            Deliver();
            while (numBytesRead < numBytesToRead && numBytesRead < dataBuffer.Length && rx.Count > 0)
                dataBuffer[numBytesRead++] = rx.Dequeue();
            return FT_STATUS.FT_OK;
        }

        // Takes the 9-byte start and stop commands and accepts anything else (the 23-byte settings
        // packet) as written. Virtual so that a test can see what was sent.
        public virtual FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            if (!opened) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            if (numBytesToWrite == 9 && dataBuffer[0] == 0x55 && dataBuffer[1] == 0x55 && dataBuffer[2] == 0x01)
            {
                Deliver();
                running = dataBuffer[3] == 0x01;
                if (running)
                {
                    rx.Clear();
                    sent = 0;
                    beat = 0; rr = 0.8; beats = 0;
                    clock.Restart();
                }
            }
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (!opened) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            opened = running = false;
            rx.Clear();
            return FT_STATUS.FT_OK;
        }

        FT_STATUS Status()
        {
            return opened ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        // Queues the frames due by now.
        void Deliver()
        {
            if (!running) return;
            long due = clock.ElapsedMilliseconds * Rate / 1000;
            for (; sent < due; sent++)
            {
                int counts = (int)Math.Round(Millivolts(sent / (double)Rate) * 16777216 * 5.5 / 5000);
                rx.Enqueue(0x55); rx.Enqueue(0x55);
                rx.Enqueue((byte)(counts >> 16)); rx.Enqueue((byte)(counts >> 8)); rx.Enqueue((byte)counts);
                rx.Enqueue(0xAA); rx.Enqueue(0xAA);
            }
        }

        // One beat: P, Q, R (about 1 mV), S and T waves; the beats last about 0.8 s, varying a little.
        double Millivolts(double t)
        {
            while (t >= beat + rr)
            {
                beat += rr;
                beats++;
                rr = 0.8 + 0.04 * Math.Sin(beats * 1.3) + 0.02 * Math.Sin(beats * 0.37);
            }
            double s = t - beat;
            double r = 1.0 + 0.05 * Math.Sin(beats * 0.7);
            return Wave(s, 0.10, 0.025, 0.15) + Wave(s, 0.225, 0.008, -0.1) + Wave(s, 0.25, 0.01, r)
                + Wave(s, 0.275, 0.008, -0.25) + Wave(s, 0.50, 0.04, 0.3);
        }

        static double Wave(double s, double at, double width, double mv)
        {
            double d = (s - at) / width;
            return mv * Math.Exp(-d * d / 2);
        }
    }
}
