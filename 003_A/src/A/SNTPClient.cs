namespace A {
    using System;
    using System.Net;
    using System.Net.Sockets;
    using ZenleRex.TaxEngine;

    public class SntpClient {
        private const byte PacketLength = 48;
        private const byte ReferenceIdOffset = 12;
        private const byte ReferenceTimestampOffset = 16;
        private const byte OriginateTimestampOffset = 24;
        private const byte ReceiveTimestampOffset = 32;
        private const byte TransmitTimestampOffset = 40;
        public DateTime DestinationTimestamp;
        private string timeServer;
        private byte[] data;

        public SntpClient(string host) {
            data = new byte[PacketLength];
            timeServer = host;
        }

        public ES LeapIndicator {
            get {
                byte b = (byte)((this.data[0] >> 6));
                switch (b) {
                    case 0:
                        return ES.U;
                    case 1:
                        return ES.M;
                    case 2:
                        return ES.A;
                    default:
                        return ES.S;
                }
            }
        }

        public byte VersionNumber {
            get {
                byte b = (byte)((this.data[0] & 56) >> 3);
                return b;
            }
        }

        public YS Mode {
            get {
                byte b = (byte)(this.data[0] & 7);
                switch (b) {
                    case 1:
                        return YS.U;
                    case 2:
                        return YS.M;
                    case 3:
                        return YS.A;
                    case 4:
                        return YS.S;
                    case 5:
                        return YS.K;
                    case 0:
                    case 6:
                    case 7:
                    default:
                        return YS.V;
                }
            }
        }

        public MS Stratum {
            get {
                byte b = this.data[1];
                if (b == 0) {
                    return MS.U;
                }
                if (b == 1) {
                    return MS.M;
                }
                if (b <= 15) {
                    return MS.A;
                }
                return MS.S;
            }
        }

        public uint PollInterval {
            get { return (uint)(Math.Round(Math.Pow(2, this.data[2]))); }
        }

        public double Precision {
            get { return 1000 * (Math.Pow(2, this.data[3])); }
        }

        public double RootDelay {
            get {
                int b = 0;
                b = 256 * (256 * (256 * this.data[4] + this.data[5]) + this.data[6]) + this.data[7];
                return 1000 * (((double)b) / 65536);
            }
        }

        public double RootDispersion {
            get {
                int b = 0;
                b = 256 * (256 * (256 * this.data[8] + this.data[9]) + this.data[10]) + this.data[11];
                return 1000 * (((double)b) / 65536);
            }
        }

        public string ReferenceID {
            get {
                string str = "";
                switch (Stratum) {
                    case MS.U:
                    case MS.M: {
                            str += Convert.ToChar(data[12]);
                            str += Convert.ToChar(data[13]);
                            str += Convert.ToChar(data[14]);
                            str += Convert.ToChar(data[15]);
                            break;
                        }
                    case MS.A: {
                            byte version = VersionNumber;
                            switch (version) {
                                case 3: {
                                        string address = (data[12].ToString() + "." + data[13].ToString() + "." + data[14].ToString() + "." + data[15].ToString());
                                        try {
                                            byte[] addr = new byte[4];
                                            addr[0] = data[12];
                                            addr[1] = data[13];
                                            addr[2] = data[14];
                                            addr[3] = data[15];

                                            IPAddress ipaddr = new IPAddress(addr);
                                            IPHostEntry ihe = Dns.GetHostEntry(ipaddr);
                                            str = ihe.HostName + " (" + address + ")";
                                        }
                                        catch (Exception) {
                                            str = Strings.UnknownIDString;
                                        }
                                        break;
                                    }
                                case 4: {
                                        DateTime server;
                                        server = ComputeDate(GetMilliseconds(12));

                                        TimeSpan localOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                                        DateTime corrected = server + localOffset;
                                        str = corrected.ToString();
                                        break;
                                    }
                                default: {
                                        str = Strings.UnknownIDString;
                                        break;
                                    }
                            }
                            break;
                        }
                }
                return str;
            }
        }

        public DateTime ReferenceTimestamp {
            get {
                DateTime server = ComputeDate(GetMilliseconds(16));
                TimeSpan localOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                DateTime corrected = server + localOffset;
                return corrected;
            }
        }

        public DateTime OriginateTimestamp {
            get {
                DateTime server = ComputeDate(GetMilliseconds(24));
                return server;
            }
        }

        public DateTime ReceiveTimestamp {
            get {
                DateTime server = ComputeDate(GetMilliseconds(32));
                TimeSpan localOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                DateTime corrected = server + localOffset;
                return corrected;
            }
        }

        public DateTime TransmitTimestamp {
            get {
                DateTime server = ComputeDate(GetMilliseconds(40));
                TimeSpan localOffset = System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                DateTime corrected = server + localOffset;
                return corrected;
            }
            set {
                SetDate(40, value);
            }
        }

        public int RoundTripDelay {
            get {
                return (int)(this.ReceiveTimestamp - this.OriginateTimestamp + (this.DestinationTimestamp - this.TransmitTimestamp)).TotalMilliseconds;
            }
        }

        public int LocalClockOffset {
            get {
                return (int)((this.ReceiveTimestamp - this.OriginateTimestamp - (this.DestinationTimestamp - this.TransmitTimestamp)).TotalMilliseconds / 2);
            }
        }

        #region EndianHelpers

        private DateTime ComputeDate(ulong milliseconds) {
            TimeSpan ts = System.TimeSpan.FromMilliseconds(milliseconds);
            DateTime dt = new DateTime(1900, 1, 1);
            dt += ts;
            return dt;
        }

        private ulong GetMilliseconds(byte offset) {
            ulong intpart = 0, fractpart = 0;

            for (int i = 0; i <= 3; i++) {
                intpart = 256 * intpart + this.data[offset + i];
            }
            for (int i = 4; i <= 7; i++) {
                fractpart = 256 * fractpart + this.data[offset + i];
            }
            ulong milliseconds = intpart * 1000 + (fractpart * 1000) / 0x100000000UL;
            return milliseconds;
        }

        private void SetDate(byte offset, DateTime dt) {
            ulong intpart = 0, fractpart = 0;
            DateTime start = new System.DateTime(1900, 1, 1, 0, 0, 0);
            ulong milliseconds = (ulong)(dt - start).TotalMilliseconds;
            intpart = milliseconds / 1000;
            fractpart = ((milliseconds % 1000) * 0x100000000UL) / 1000;
            ulong temp = intpart;
            for (int i = 3; i >= 0; i--) {
                this.data[offset + i] = (byte)(temp % 256);
                temp = temp / 256;
            }
            temp = fractpart;
            for (int i = 7; i >= 4; i--) {
                this.data[offset + i] = (byte)(temp % 256);
                temp = temp / 256;
            }
        }
        #endregion

        private void Initialize() {

            this.data[0] = 27;

            for (int i = 1; i < PacketLength; i++) {
                this.data[i] = 0;
            }
            this.TransmitTimestamp = DateTime.Now;
        }

        public void Connect() {
            try {
                IPHostEntry hostEntry = Dns.GetHostEntry(timeServer);
                IPEndPoint endPoint = new IPEndPoint(hostEntry.AddressList[0], 123);
                UdpClient uc = new UdpClient();
                uc.Client.SendTimeout = 15000;
                uc.Client.ReceiveTimeout = 15000;
                uc.Connect(endPoint);
                this.Initialize();
                uc.Send(data, data.Length);
                this.data = uc.Receive(ref endPoint);
                if (!this.IsResponseValid()) {
                    throw new Exception(Strings.InvalidResponseFromString + timeServer);
                }
                this.DestinationTimestamp = DateTime.Now;
            }
            catch (SocketException ex) {
                throw new Exception(ex.Message);
            }
        }

        public bool IsResponseValid() {
            if (this.data.Length < PacketLength || this.Mode != YS.S) {
                return false;
            }
            return true;
        }

        public override string ToString() {
            string str = Strings.ResultsString;

            switch (this.LeapIndicator) {
                case ES.U:
                    str += Strings.NoWarningString;
                    break;
                case ES.M:
                    str += Strings.LastMinuteHas61SecondsString;
                    break;
                case ES.A:
                    str += Strings.LastMinuteHas59SecondsString;
                    break;
                case ES.S:
                    str += Strings.UnknownAlarmString;
                    break;
            }
            str += Strings.VersionString + this.VersionNumber.ToString() + Strings.NewLine;

            str += Strings.ModeString;
            switch (this.Mode) {
                case YS.V:
                    str += Strings.UnknownModeString;
                    break;
                case YS.U:
                    str += Strings.SymmetricActiveString;
                    break;
                case YS.M:
                    str += Strings.SymmetricPassiveString;
                    break;
                case YS.A:
                    str += Strings.ClientString;
                    break;
                case YS.S:
                    str += Strings.ServerString;
                    break;
                case YS.K:
                    str += Strings.BroadcastString;
                    break;
            }
            str += Strings.StratumString;

            switch (this.Stratum) {
                case MS.U:
                case MS.S:
                    str += Strings.UnspecifiedString;
                    break;
                case MS.M:
                    str += Strings.PrimaryReferenceString;
                    break;
                case MS.A:
                    str += Strings.SecondaryReferenceString;
                    break;
            }
            str += Strings.RemoteTimeAtLastSyncString + this.TransmitTimestamp.ToString();
            str += Strings.RemotePollIntervalString + this.Precision.ToString() + Strings.MillisecondsString;
            str += Strings.LocalClockPrecisionString + this.PollInterval.ToString() + Strings.Seconds;
            str += Strings.RemoteReferenceIDString + this.ReferenceID.ToString();
            str += Strings.RemoteRootDelayString + this.RootDispersion.ToString() + Strings.MillisecondsString;
            str += Strings.RoundTripTimeString + this.RoundTripDelay.ToString() + Strings.MillisecondsString;
            str += Strings.TimeCorrectionString + this.LocalClockOffset.ToString() + Strings.MillisecondsString;
            str += Strings.NewLine;

            return str;
        }
    }
}
