/*
 * Builds and parses the byte frames exchanged with the Q900 radio. Q900Protocol turns each command
 * into a frame with GenBuff. A frame is four 0xA5 preamble bytes, a length byte, the command byte,
 * the payload, and a CRC-16 stored high byte first. The CRC covers the length, command and payload
 * bytes, and CheckBuff recomputes it on a received frame. The response parsers read payload from
 * offset 6 and either return raw values or build Q900ProtocolStatus and Q900Protocol_EXT objects,
 * which decode fixed byte offsets into fields. The static tables and command codes are shared by
 * all callers, and no per-call state is kept.
 */
using System;
using System.Collections.Generic;

using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions;

using Xamarin.Forms;

using TouchTracking;
using q900.Views;

namespace q900
{
    // Q900 protocol status, use by 0x11 cmd
    public class Q900ProtocolStatus
    {
        /// <summary>
        /// True only when payload byte 6 equals 1; any other value leaves it false.
        /// </summary>
        public bool IsPTT;
        public EMODE VFOA_MODE;
        public EMODE VFOB_MODE;
        /// <summary>
        /// Assembled big-endian from bytes 9 to 12, so the bytes 00 6B 6C 00 give 7,040,000.
        /// </summary>
        public uint VFOA_FREQ;
        public uint VFOB_FREQ;
        public EChannel Channel;
        public ENRNB NRNB;
        public byte RIT = 0;
        public byte XIT = 0;//([-100,100])
        /// <summary>
        /// A one-based index into Q900Protocol.Filters and Filters_value; FilterBW_L and FilterBW_H
        /// hold the pair it selects.
        /// </summary>
        public byte FilterBW;
        public uint FilterBW_L;
        public uint FilterBW_H;
        public ESPECBW SpecBW;
        public byte Vol;
        public DateTime Time;
        public bool EN_BT;
        public bool EN_GPS;
        public bool EN_LORA;
        public bool EN_COM;
        public bool EN_T;
        public bool EN_HP;
        public byte SPO_TYPE;
        public byte S_TABLE;
        public byte PO_TABLE;
        public byte SAA_TYPE;
        public byte SWR;
        public byte AUD;
        public byte ALC;

        /// <summary>
        /// Starts true and is cleared when parsing throws, either from a short buffer or an invalid
        /// time. Fields set before the failure keep their values, and later ones stay at their
        /// defaults.
        /// </summary>
        public bool check = true;

        /// <summary>
        /// Expects a status frame whose payload runs from byte 6 through byte 29. Every exception
        /// is caught inside, so a bad frame still produces an object, with check set to false.
        /// </summary>
        public Q900ProtocolStatus(byte[] buff)
        {
            try
            {
                // PTT = 1
                IsPTT = (buff[6] == 1);

                // VFOA MODE

                VFOA_MODE = (EMODE)buff[7];

                //VFOB MODE

                VFOB_MODE = (EMODE)buff[8];

                // VFOA FREQ

                VFOA_FREQ += ((uint)buff[9]) << 24;
                VFOA_FREQ += ((uint)buff[10]) << 16;
                VFOA_FREQ += ((uint)buff[11]) << 8;
                VFOA_FREQ += ((uint)buff[12]);

                // VFOB FREQ

                VFOB_FREQ += ((uint)buff[13]) << 24;
                VFOB_FREQ += ((uint)buff[14]) << 16;
                VFOB_FREQ += ((uint)buff[15]) << 8;
                VFOB_FREQ += ((uint)buff[16]);

                // VFO Channel

                Channel = buff[17] == 0 ? EChannel.VFO_A : EChannel.VFO_B;

                // NRNB

                NRNB = (ENRNB)buff[18];

                // RIT

                RIT = buff[19];

                // XIT

                XIT = buff[20];

                // Filter BW

                FilterBW = buff[21];

                // FilterBW is one-based: a value of 4 reads Filters_value[3], giving 250 and 550.
                // A value of 0 indexes -1 and throws. The outer catch then sets check to false,
                // and SpecBW and every later field stay at their defaults.
                FilterBW_L = Q900Protocol.Filters_value[FilterBW - 1][0];
                FilterBW_H = Q900Protocol.Filters_value[FilterBW - 1][1];

                // Spec BW

                SpecBW = (ESPECBW)buff[22];

                // VOLUME

                Vol = buff[23];

                // Date Time
                

                // hour min sec


                DateTime now = DateTime.Now;

                // This inner catch stops an invalid hour, minute or second from ending the parse.
                // check still becomes false, but the fields after Time are still decoded.
                try
                {
                    // Only the time of day comes from the frame; the year, month and day are taken
                    // from the local clock at parse time.
                    Time = new DateTime(now.Year, now.Month, now.Day, buff[24], buff[25], buff[26]);
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.ToString());
                    check = false;
                }


                // en_bt_gps
                EN_BT = (buff[27] & 0b00000001) == 1;
                // Like EN_BT above, each flag is one bit of byte 27, isolated by shifting and then
                // masking. Bit 0 is BT and bit 5 is HP, so 0b00100011 sets EN_BT, EN_GPS and
                // EN_HP.
                EN_GPS = (buff[27] >> 1 & 0b00000001) == 1;
                EN_LORA = (buff[27] >> 2 & 0b00000001) == 1;
                EN_COM = (buff[27] >> 3 & 0b00000001) == 1;
                EN_T = (buff[27] >> 4 & 0b00000001) == 1;
                EN_HP = (buff[27] >> 5 & 0b00000001) == 1;

                // spo_type

                SPO_TYPE = (byte)(buff[28] >> 7);
                // Bit 7 of byte 28 is the type and bits 0 to 6 are the value, so 0x85 gives type 1
                // and value 5. Only the table that matches the type is filled, and the other is
                // set to 0.
                if ((ESPO_TYPE)SPO_TYPE == ESPO_TYPE.S)
                {
                    S_TABLE = (byte)(buff[28] & 0b01111111);
                    PO_TABLE = 0;
                }
                else
                {
                    PO_TABLE = (byte)(buff[28] & 0b01111111);
                    S_TABLE = 0;
                }

                // saa_type

                SAA_TYPE = (byte)(buff[29] >> 6);
                // Byte 29 splits into a two-bit type in bits 6 and 7 and a six-bit value; 0x4A
                // gives type 1 and value 10. Any type other than SWR or AUD falls to the ALC
                // branch, including the fourth possible code.
                if ((ESAA_TYPE)SAA_TYPE == ESAA_TYPE.SWR)
                {
                    SWR = (byte)(buff[29] & 0b00111111);
                    AUD = 0;
                    ALC = 0;
                }
                else if ((ESAA_TYPE)SAA_TYPE == ESAA_TYPE.AUD)
                {
                    AUD = (byte)(buff[29] & 0b00111111);
                    SWR = 0;
                    ALC = 0;
                }
                else
                {
                    ALC = (byte)(buff[29] & 0b00111111);
                    SWR = 0;
                    AUD = 0;
                }

            }catch(Exception ex)
            {
                // Reached on any exception, for example an index past the end of a short buffer.
                // The exception is only written to the console.
                System.Console.WriteLine(ex.ToString());
                check = false;
            }
        }
    };
    /// <summary>
    /// Extend protocol
    /// </summary>
    public class Q900Protocol_EXT
    {
        public byte SVOL;
        public byte HVOL;
        public byte MIC;
        public byte CMP;
        public byte BAS;
        public byte TRB;

        public byte RFG;
        public byte IFG;
        public byte SQL;
        public byte AGC;
        public byte AMP;
        public byte NR;
        public byte NB;
        public byte PEAK;
        public byte SPAN;
        public byte REF;
        public byte SPEED;

        public byte TCTSS;
        public byte RCTSS;
        public byte LVOICE;
        public byte LTIME;
        public byte KEY_MODE;
        public byte TX_RX;
        public byte TRANING;
        public byte STF;
        public byte STG;

        public byte KEY_SPEED;
        public byte DECODE;
        public byte THRESHOLD;

        /// <summary>
        /// Reads fixed offsets 6 to 31 without checking bounds, so a buffer shorter than 32 bytes
        /// throws to the caller; Q900ProtocolStatus, by contrast, catches its own errors.
        /// </summary>
        public Q900Protocol_EXT(byte[] buff)
        {
            SVOL = buff[6];
            HVOL = buff[7];
            MIC = buff[8];
            CMP = buff[9];
            BAS = buff[10];
            TRB = buff[11];

            RFG = buff[12];
            IFG = buff[13];
            SQL = buff[14];
            AGC = buff[15];
            AMP = buff[16];
            NR = buff[17];
            NB = buff[18];
            PEAK = buff[19];
            SPAN = buff[20];
            REF = buff[21];
            SPEED = buff[22];

            TCTSS = buff[23];
            RCTSS = buff[24];
            LVOICE = buff[25];
            LTIME = buff[26];
            KEY_MODE = buff[27];
            TX_RX = buff[28];
            TRANING = buff[29];
            STF = buff[30];
            STG = buff[31];

            // Only a frame of exactly 35 bytes carries the three trailing values; any other length
            // leaves them at 0.
            if (buff.Length == 35)
            {
                KEY_SPEED = buff[32];
                DECODE = buff[33];
                THRESHOLD = buff[34];
            }
            else
            {
                KEY_SPEED = 0;
                DECODE = 0;
                THRESHOLD = 0;
            }
        }
    };

    /// <summary>
    /// filters
    /// </summary>
    public class Q900Protocol_Filter
    {
        public byte Index;
        public string txt;
    }

    public class Q900Protocol
    {

        /// <summary>
        /// static variable
        /// </summary>
        public static string ble_service = "0000ffe0-0000-1000-8000-00805f9b34fb";
        /// <summary>
        /// TX and RX name the same characteristic UUID, so writes and notifications go through one
        /// characteristic of ble_service.
        /// </summary>
        public static string ble_tx = "0000ffe1-0000-1000-8000-00805f9b34fb";
        public static string ble_rx = "0000ffe1-0000-1000-8000-00805f9b34fb";

        public static int ble_version = 0;

        /// <summary>
        /// Filters and Filters_value are parallel arrays: the label at index i goes with the low
        /// and high pair at index i. Q900ProtocolStatus indexes the pairs by FilterBW - 1, so both
        /// arrays must keep the same length and order.
        /// </summary>
        public static string[] Filters = new string[]
        {
            //LSB
            "7.2k", "10.0k", "12.0k",
            "250_550", "250_550", "300_600", "325_625", "350_650", "375_675", "375_675", "425_725", "450_750", "450_750", "275_775", "325_825", "375_875", "425_925", "475_975",
            "0_1.4k", "370_1.7k", "0_1.6k", "0_1.6k",
            "500_2.3k", "600_2.4k", "700_2.5k", "800_2.6k", "800_2.6k",
            "0_1.8k", "0_2.1k",
            "500_2.6k", "600_2.9k", "600_2.9k", "800_3.1k", "900_3.2k",
            "0_2.3k", "0_2.5k",
            "650_3.2k", "650_3.2k", "700_3.4k",
            "0_2.9k", "800_3.7k",
            "0_3.2k", "900_4.1k",
            "0_3.4k", "900_4.3k",
            "0_3.6k", "1.0k_4.6k",
            "0_3.8k", "1.1k_4.9k",
            "0_4.0k", "0_4.2k", "0_4.4k", "0_4.6k", "0_4.8k",
            "0_5.0k", "0_5.5k", "0_6.0k", "0_6.5k", "0_7.0k", "0_7.5k", "0_8.0k", "0_8.5k", "0_9.0k", "0_9.5k", "0_10.0k",

            //CW SSB AM FM
            "1.4k", "1.6k", "1.8k", "2.0k", "2.3k", "2.5k", "2.7k", "2.8k", "3.2k", "3.4k", "3.6k", "3.8k", "4.0k", "4.2k", "4.4k", "4.6k", "4.8k", "5.0k", "6.0k", "7.5k", "10.0k",
        };

        // hz , hz 
        public static uint[][] Filters_value = new uint[][]
        {
            //LSB
            new uint[] {3900,3900}, new uint[] {5000,5000}, new uint[] {6000,6000},
            new uint[] {250,550}, new uint[] {250,550}, new uint[] {300,600}, new uint[] {325,625}, new uint[] {350,650}, new uint[] {375,675}, new uint[] {375,675}, new uint[] {425,725}, new uint[] {450,750}, new uint[] {450,750}, new uint[] {275,775}, new uint[] {325,825}, new uint[] {375,875}, new uint[] {425,925}, new uint[] {475,975},
            new uint[] {0,1400}, new uint[] {370,1700}, new uint[] {0,1600}, new uint[] {0,1600},
            new uint[] {500,2300},new uint[] {600,2400},new uint[] {700,2500},new uint[] {800,2600},new uint[] {800,2600},
            new uint[] {0,1800}, new uint[] {0,2100},
            new uint[] {500,2600},new uint[] {600,2900},new uint[] {600,2900},new uint[] {800,3100},new uint[] {900,3200},
            new uint[] {0,2300}, new uint[] {0,2500},
            new uint[] {650,3200},new uint[] {650,3200},new uint[] {700,3400},
            new uint[] {0,2900},new uint[] {800,3700},
            new uint[] {0,3200},new uint[] {900,4100},
            new uint[] {0,3400},new uint[] {900,4300},
            new uint[] {0,3600},new uint[] {1000,4600},
            new uint[] {0,3800},new uint[] {1100,4900},
            new uint[] {0,4000}, new uint[] {0,4200}, new uint[] {0,4400}, new uint[] {0,4600}, new uint[] {0,4800},
            new uint[] {0,5000}, new uint[] {0,5500}, new uint[] {0,6000}, new uint[] {0,6500}, new uint[] {0,7000}, new uint[] {0,7500}, new uint[] {0,8000}, new uint[] {0,8500}, new uint[] {0,9000}, new uint[] {0,9500}, new uint[] {0,10000},
            //CW SSB AM FM
            new uint[] {1400,1400}, new uint[] {1600,1600}, new uint[] {1800,1800}, new uint[] {2000,2000}, new uint[] {2300,2300}, new uint[] {2500,2500}, new uint[] {2700,2700}, new uint[] {2800,2800}, new uint[] {3200,3200}, new uint[] {3400,3400}, new uint[] {3600,3600},
            new uint[] {3800,3800}, new uint[] {4000,4000}, new uint[] {4200,4200}, new uint[] {4400,4400}, new uint[] {4600,4600}, new uint[] {4800,4800}, new uint[] {5000,5000}, new uint[] {6000,6000}, new uint[] {7500,7500}, new uint[] {10000,10000},

        };

        /// <summary>
        /// Tone values as display text, listed in ascending order after a leading "0" entry.
        /// </summary>
        public static string[] CTSS = new string[]
        {
            "0", "67.0", "69.3", "71.9", "74.4", "77.0", "79.7", "82.5", "85.4", "88.5", "91.5", "94.8", "97.4", "100.0", "103.5", "107.2", "110.9", "114.8", "118.8", "123.0", "127.3", "131.8", "136.5", "141.3", "146.2", "150.0", "151.4", "156.7", "159.8", "162.2", "165.5", "167.9", "171.3", "173.8", "177.3", "179.9", "183.5", "186.2", "189.9", "192.8", "196.6", "199.5", "203.5", "206.5", "210.7", "213.8", "218.1", "221.3", "225.7", "229.1", "233.6", "237.1", "241.8", "245.5", "250.3", "254.1",
        };

        //********************************
        //* basic command
        //********************************
        public static byte CMD_PTT = 0x07;
        /// <summary>
        /// GenBuff writes these command codes into byte 5 of each frame, and the response parsers
        /// below assume that same layout.
        /// </summary>
        public static byte CMD_FREQ = 0x09;
        public static byte CMD_MODE = 0x0A;

        //********************************
        //* status and reset
        //********************************
        public static byte CMD_STATUS = 0x0B;
        public static byte CMD_SHUTDOWN = 0x0C;

        //********************************
        //* spo saa
        //********************************
        public static byte CMD_SPOSAA = 45;
        
        
        //********************************
        //* extend commant
        //********************************
        public static byte CMD_EXT = 46;

        //********************************
        //* spec
        //********************************
        public static byte CMD_FFT = 57;
        /// <summary>
        /// Check crc
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static UInt16 CRC16Check(byte[] buf, byte len)
        {
            // Standard CRC-16/CCITT-FALSE: initial value 0xFFFF, polynomial 0x1021, bits taken
            // most significant first, no final XOR. Only the first len bytes of buf are processed,
            // so len must not exceed buf.Length.
            UInt16 crc = 0xffff;	/* crc variable 	 */

            for (int i = 0; i < len; i++)//len表示被校验数据的长度
            {
                UInt16 temp = (UInt16)(buf[i] << 8);//把8位数据与16位CRC寄存器的高8位相异或
                for (int j = 0; j < 8; j++)//8位数据都要参与CRC校验计算
                {
                    if ((short)(crc ^ temp) < 0)//判断最高位是否为1，如果是就要先左移1位，再异或0x1021
                        crc = (UInt16)((crc << 1) ^ 0x1021);
                    else
                        crc <<= 1;//如果最高位为0，那么直接左移一位
                    temp <<= 1;
                }
            }

            // The result is 16 bits; GenBuff stores it high byte first.
            return crc;
        }

        /// <summary>
        /// Generate ble buff : A5 A5 A5 A5 LEN CMD XX XX CRC16
        /// </summary>
        /// <param name="cmd">command</param>
        /// <param name="data">cmd content</param>
        /// <returns></returns>
        public static byte[] GenBuff(byte cmd, byte[] data)
        {
            // A null data array counts as an empty payload and produces the 8-byte frame used by
            // STATUS, EXT and FFT.
            int len = 0;

            if (data != null)
            {
                len = data.Length;
            }

            // The eight fixed bytes are the four-byte preamble, LEN, CMD and the two CRC bytes;
            // the payload fills the rest.
            byte[] buff = new byte[8 + len];

            // A5 A5 A5 A5 is the basic preamble
            // cmd + len + data + crc
            // preamble : A5 A5 A5 A5
            // len : cmd + len + data + crc
            // cmd : 0x10 .....
            // data : data content
            // crc : 2 bytes
            buff[0] = 0xA5;
            buff[1] = 0xA5;
            buff[2] = 0xA5;
            buff[3] = 0xA5;
            // LEN is 3 plus the payload length, for example 4 for a one-byte payload. Because LEN
            // is one byte, a payload must be at most 252 bytes for it to fit.
            buff[4] = (byte)(3 + len);
            buff[5] = cmd;

            // copy data content
            if (data != null)
            {
                // The payload starts at offset 6, which is why every response parser reads its
                // first value from buff[6].
                data.CopyTo(buff, 6);
            }

            // Calculate crc
            byte[] buf = new byte[len + 2];
            // The CRC span is LEN, CMD and the payload, from offset 4 up to the CRC, leaving out
            // the preamble. For PTT_ON that is three bytes: LEN 4, CMD 0x07, payload 1.
            Buffer.BlockCopy(buff, 4, buf, 0, len + 2);

            UInt16 crc = Q900Protocol.CRC16Check(buf, (byte)(len + 2));

            // crc16
            buff[buff.Length - 2] = (byte)(crc >> 8);
            // The CRC fills the last two bytes, high byte first, which is the order CheckBuff
            // compares them in.
            buff[buff.Length - 1] = (byte)(crc);

            return buff;
        }

        public static bool CheckBuff(byte[] buff)
        {
            // Subtracting the four preamble bytes and the two CRC bytes gives the same LEN, CMD
            // and payload span that GenBuff hashed, for example 3 bytes for a 9-byte frame. The
            // frame's own LEN byte is not read, and a frame shorter than 6 bytes gives a negative
            // array size, which throws.
            int len = buff.Length - 6;
            byte[] buf = new byte[len];
            Buffer.BlockCopy(buff, 4, buf, 0, len);

            UInt16 crc = Q900Protocol.CRC16Check(buf, (byte)(len));

            // Matches when the two trailing bytes equal the recomputed CRC, high byte then low
            // byte; the preamble bytes are not compared.
            if (buff[buff.Length - 2] == (byte)(crc >> 8) && buff[buff.Length - 1] == (byte)(crc))
            {
                return true;
            }
            return false;
        }

        //------------------------------------------
        //-------------all cmd----------------------
        //------------------------------------------

        /// <summary>
        /// Turn on Tx
        /// </summary>
        /// <returns></returns>
        public static byte[] PTT_ON()
        {
            // 0:0->RX, 1->TX
            return GenBuff(CMD_PTT, new byte[]{ 1});
        }

        /// <summary>
        /// Turn off Tx
        /// </summary>
        /// <returns></returns>
        public static byte[] PTT_OFF()
        {
            // 0: 0->RX, 1->TX
            return GenBuff(CMD_PTT, new byte[] { 0 });
        }

        /// <summary>
        /// Return true if buff is PTT_ON, PTT_OFF
        /// </summary>
        /// <param name="buff">recv buff</param>
        /// <returns></returns>
        public static bool PTT_RES(byte[] buff)
        {
            // Reads the PTT state from payload byte 6: 1 means transmit, and anything else returns
            // false.
            return buff[6] == 1;
        }

        /// <summary>
        /// Set freqency
        /// </summary>
        /// <param name="a">VFO-A freq(hz)</param>
        /// <param name="b">VFO-B freq(hz)</param>
        /// <returns></returns>
        public static byte[] Freq(uint a, uint b)
        {
            // Both frequencies are sent big-endian, A in data[0-3] and B in data[4-7], so
            // 7,040,000 becomes 00 6B 6C 00. The finished frame is 16 bytes long.
            byte[] data = new byte[8];

            
            data[0] = (byte)(a >> 24);
            data[1] = (byte)(a >> 16);
            data[2] = (byte)(a >> 8);
            data[3] = (byte)(a);
            data[4] = (byte)(b >> 24);
            data[5] = (byte)(b >> 16);
            data[6] = (byte)(b >> 8);
            data[7] = (byte)(b);
            

            return GenBuff(CMD_FREQ, data);
        }


        /// <summary>
        /// Return two freq from buff
        /// </summary>
        /// <param name="buff">recv buff</param>
        /// <returns></returns>
        public static UInt32[] Freq_RES(byte[] buff)
        {
            // Reverses the packing done by Freq, reading payload bytes 6 to 13. res[0] is VFO-A
            // and res[1] is VFO-B, and the frame must be at least 14 bytes long.
            UInt32[] res = new UInt32[2];

            res[0] += (UInt32)buff[6] << 24;
            res[0] += (UInt32)buff[7] << 16;
            res[0] += (UInt32)buff[8] << 8;
            res[0] += (UInt32)buff[9];
            res[1] += (UInt32)buff[10] << 24;
            res[1] += (UInt32)buff[11] << 16;
            res[1] += (UInt32)buff[12] << 8;
            res[1] += (UInt32)buff[13];

            return res;
        }

        /// <summary>
        /// EMODE: Mode, Digital, FM, WBFM, LSB, USB, CW-U, CW-L, SAM
        /// FILTER: please see Q900Protocol.Filter
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static byte[] Mode(byte a, byte b)
        {
            // Both bytes are sent exactly as given with no range check, so the caller must supply
            // valid mode and filter values.
            return GenBuff(CMD_MODE, new byte[] { a, b }) ;
        }


        public static byte[] Mode_RES(byte[] buff)
        {
            // Returns payload bytes 6 and 7 in the same order Mode sends them.
            byte[] res = new byte[2];
            res[0] = buff[6];
            res[1] = buff[7];
            return res;
        }

        /// <summary>
        /// Request radio status
        /// </summary>
        /// <returns></returns>
        public static byte[] STATUS()
        {
            // A null payload gives the 8-byte request A5 A5 A5 A5 03 0B followed by its CRC;
            // STATUS_RES decodes the reply.
            return GenBuff(CMD_STATUS, null);
        }

        public static Q900ProtocolStatus STATUS_RES(byte[] buff)
        {
            // Parse errors do not throw from here, so the caller should test the returned object's
            // check field.
            return new Q900ProtocolStatus(buff);
        }

        public static byte[] Shutdown()
        {
            return GenBuff(CMD_SHUTDOWN, new byte[] { 0 });
        }

        /// <summary>
        /// From here through HPOWER, each setter sends a single byte under a literal command code,
        /// counting up from 13. Code 38 takes three bytes and 39 is not used. Each one-byte frame
        /// is 9 bytes long.
        /// </summary>
        public static byte[] SVOL(byte value)
        {
            return GenBuff(13, new byte[] { value });
        }

        public static byte[] HVOL(byte value)
        {
            return GenBuff(14, new byte[] { value });
        }

        public static byte[] MIC(byte value)
        {
            return GenBuff(15, new byte[] { value });
        }

        public static byte[] CMP(byte value)
        {
            return GenBuff(16, new byte[] { value });
        }

        public static byte[] EQL(byte value)
        {
            return GenBuff(17, new byte[] { value });
        }

        public static byte[] EQH(byte value)
        {
            return GenBuff(18, new byte[] { value });
        }

        public static byte[] RFG(byte value)
        {
            return GenBuff(19, new byte[] { value });
        }

        public static byte[] IFG(byte value)
        {
            return GenBuff(20, new byte[] { value });
        }

        public static byte[] SQL(byte value)
        {
            return GenBuff(21, new byte[] { value });
        }

        public static byte[] AGC(byte value)
        {
            return GenBuff(22, new byte[] { value });
        }

        public static byte[] AMP(byte value)
        {
            return GenBuff(23, new byte[] { value });
        }

        public static byte[] FilterBW(byte value)
        {
            return GenBuff(24, new byte[] { value });
        }

        public static byte[] NR(byte value)
        {
            return GenBuff(25, new byte[] { value });
        }

        public static byte[] NB(byte value)
        {
            return GenBuff(26, new byte[] { value });
        }

        public static byte[] AB(byte value)
        {
            return GenBuff(27, new byte[] { value });
        }

        public static byte[] SPLIT(byte value)
        {
            return GenBuff(28, new byte[] { value });
        }

        public static byte[] BAND(byte value)
        {
            return GenBuff(29, new byte[] { value });
        }

        public static byte[] NRT(byte value)
        {
            return GenBuff(30, new byte[] { value });
        }

        public static byte[] NBT(byte value)
        {
            return GenBuff(31, new byte[] { value });
        }

        public static byte[] PEAK(byte value)
        {
            return GenBuff(32, new byte[] { value });
        }

        public static byte[] TT(byte value)
        {
            return GenBuff(33, new byte[] { value });
        }

        /// <summary>
        /// Spec protocol
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] SpecBW(byte value)
        {
            return GenBuff(34, new byte[] { value });
        }

        /// <summary>
        /// Spec protocol
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] SpecVol(byte value)
        {
            return GenBuff(35, new byte[] { value });
        }

        /// <summary>
        /// Spec protocol
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] SpecSpeed(byte value)
        {
            return GenBuff(36, new byte[] { value });
        }

        /// <summary>
        /// Spec protocol
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] SpecMode(byte value)
        {
            return GenBuff(37, new byte[] { value });
        }


        /// <summary>
        /// CTCSS protocol
        /// </summary>
        /// <param name="send"></param>
        /// <param name="recv"></param>
        /// <param name="pre"></param>
        /// <returns></returns>
        public static byte[] CTCSS(byte send, byte recv, byte pre)
        {
            // The three payload bytes go in the order send, recv, pre, giving an 11-byte frame
            // with LEN 6.
            return GenBuff(38, new byte[] { send, recv, pre });
        }

        public static byte[] Power(byte value)
        {
            return GenBuff(40, new byte[] { value });
        }

        public static byte[] RIT(byte value)
        {
            return GenBuff(41, new byte[] { value });
        }


        public static byte[] XIT(byte value)
        {
            return GenBuff(42, new byte[] { value });
        }

        public static byte[] PRE(byte value)
        {
            return GenBuff(43, new byte[] { value });
        }

        public static byte[] HPOWER(byte value)
        {
            return GenBuff(44, new byte[] { value });
        }

        public static byte[] SPOSAA(byte value)
        {
            return GenBuff(CMD_SPOSAA, new byte[] { value });
        }

        public static byte[] EXT()
        {
            // A request with no payload; EXT_RES parses the reply into Q900Protocol_EXT.
            return GenBuff(CMD_EXT, null);
        }
        public static Q900Protocol_EXT EXT_RES(byte[] buff)
        {
            return new Q900Protocol_EXT(buff);

        }

        public static byte[] FFT()
        {
            // A request with no payload, built the same way as STATUS into an 8-byte frame.
            return GenBuff(CMD_FFT, null);
        }
    }
}
