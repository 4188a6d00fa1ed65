/*
 * Keeps one serial port connection shared by the whole process and exposes it through static
 * methods for opening, reopening, closing, writing and reading. OpenCom saves its settings in
 * static fields, closes any open port, builds and opens a fresh SerialPort, and ReOpenCom rebuilds
 * the port from those saved fields. GetBuffer calls ReOpenCom when a read throws. SendBuffer and
 * GetBuffer take the same lock, so a write-and-wait-for-reply sequence cannot interleave with
 * another send or read. CloseCom and GetBuffer use the port directly, so OpenCom is expected to
 * have run first.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace NORSABEX
{
    /// <summary>
    /// 串口通讯
    /// </summary>
    public class SerialPortControl
    {
        /// <summary>
        /// The one port used by every method. It stays null until the first OpenCom and is replaced
        /// by a new instance on each open or reopen.
        /// </summary>
        private static System.IO.Ports.SerialPort serialPort = null;

        /// <summary>
        /// These settings are saved by OpenCom so that ReOpenCom can rebuild the same configuration
        /// without the caller passing it again.
        /// </summary>
        private static string _PortName;
        private static int _BaudRate;
        /// <summary>
        /// Stop bits are kept as text: "0", "1", "1.5" or "2". Any other text falls back to one
        /// stop bit.
        /// </summary>
        private static string _StopBits;
        private static int _DataBits;
        /// <summary>
        /// Parity is kept as a code: 0 is None, 1 is Odd and 2 is Even. Any other value falls back
        /// to None.
        /// </summary>
        private static int _Parity;

        /// <summary>
        /// 获取所有的串口
        /// </summary>
        /// <returns></returns>
        public static string[] GetAllCom()
        {
            // The names reflect the ports present at the moment of the call, so the list can
            // differ between calls.
            return System.IO.Ports.SerialPort.GetPortNames();
        }

        /// <summary>
        /// 初始化 打开端口
        /// </summary>
        /// <returns></returns>
        public static bool OpenCom(string PortName, int BaudRate, string StopBits, int DataBits, int Parity)
        {
            bool isOpen = false;

            try
            {
                 // The settings are stored before the open attempt. If opening fails, a later
                 // ReOpenCom still retries with these values.
                 _PortName = PortName;
                 _BaudRate = BaudRate;
                _StopBits = StopBits;
                 _DataBits = DataBits;
                _Parity = Parity;

                //如果当前端口已经打开 则先关闭此端口
                if (serialPort != null && serialPort.IsOpen)
                {
                    // Closing the old instance frees the port so that the new instance can open
                    // the same name.
                    serialPort.Close();
                }
                serialPort = new SerialPort();

                //设置端口名
                serialPort.PortName = PortName;

                //设置串口的波特率，与此端口的射频设置波特率相同
                serialPort.BaudRate = BaudRate;

                //设置停止位
                if (StopBits == "0")
                {
                    // SerialPort rejects StopBits.None with an exception. The empty catch swallows
                    // it, and the new port keeps its default of one stop bit.
                    try
                    {
                        serialPort.StopBits = System.IO.Ports.StopBits.None;
                    }
                    catch
                    { }
                }
                else if (StopBits == "1")
                {
                    serialPort.StopBits = System.IO.Ports.StopBits.One;
                }
                else if (StopBits == "1.5")
                {
                    serialPort.StopBits = System.IO.Ports.StopBits.OnePointFive;
                }
                else if (StopBits == "2")
                {
                    serialPort.StopBits = System.IO.Ports.StopBits.Two;
                }
                else
                {
                    // Unrecognised text such as "3" or "" ends up as one stop bit.
                    serialPort.StopBits = System.IO.Ports.StopBits.One;
                }

                //设置数据位
                serialPort.DataBits = DataBits;

                //设置奇偶校验位
                if (Parity == 0)
                {
                    serialPort.Parity = System.IO.Ports.Parity.None;
                }
                else if (Parity == 1)
                {
                    serialPort.Parity = System.IO.Ports.Parity.Odd;
                }
                else if (Parity == 2)
                {
                    serialPort.Parity = System.IO.Ports.Parity.Even;
                }
                else
                {
                    // A code such as 3 ends up as no parity, so Mark and Space parity cannot be
                    // selected here.
                    serialPort.Parity = System.IO.Ports.Parity.None;
                }
                //打开端口
                serialPort.Open();

                // This line is reached only if Open did not throw.
                isOpen = true;
                Cache.LogCache.AddTxt(PortName + "串口打开成功1");
                Cache.LogCache.AddTxt(PortName + "串口打开成功2");
            }
            catch (Exception ee)
            {
                // Any exception from a property setter or from Open lands here. serialPort is then
                // left holding the new unopened instance, so GetSeriaState reports false.
                Cache.LogCache.AddTxt(PortName + "串口打开异常:" + ee.Message);
                isOpen = false;
            }

            return isOpen;
        }

        /// <summary>
        /// 重新打开端口
        /// </summary>
        /// <returns></returns>
        public static bool ReOpenCom()
        {
            // This method repeats OpenCom's steps with the saved fields. If it is called before
            // any OpenCom, the port name is unset, the call lands in the catch, and it returns
            // false.
            bool flag = false;

            try
            {
                //如果当前端口已经打开 则先关闭此端口
                if (serialPort != null && serialPort.IsOpen)
                {
                    serialPort.Close();
                }
                serialPort = new SerialPort();

                //设置端口名
                serialPort.PortName =_PortName;

               //设置串口的波特率，与此端口的射频设置波特率相同
                serialPort.BaudRate = _BaudRate;

                //设置停止位
                if (_StopBits == "0")
                {
                    try
                    {
                        serialPort.StopBits = System.IO.Ports.StopBits.None;
                    }
                    catch
                    { }
                }
                else if (_StopBits == "1")
                {
                    serialPort.StopBits = System.IO.Ports.StopBits.One;
                }
                else if (_StopBits == "1.5")
                {
                    serialPort.StopBits = System.IO.Ports.StopBits.OnePointFive;
                }
                else if (_StopBits == "2")
                {
                    serialPort.StopBits = System.IO.Ports.StopBits.Two;
                }
                else
                {
                    serialPort.StopBits = System.IO.Ports.StopBits.One;
                }

                //设置数据位
                serialPort.DataBits = _DataBits;

                //设置奇偶校验位
                if (_Parity == 0)
                {
                    serialPort.Parity = System.IO.Ports.Parity.None;
                }
                else if (_Parity == 1)
                {
                    serialPort.Parity = System.IO.Ports.Parity.Odd;
                }
                else if (_Parity == 2)
                {
                    serialPort.Parity = System.IO.Ports.Parity.Even;
                }
                else
                {
                    serialPort.Parity = System.IO.Ports.Parity.None;
                }
                //打开端口
                serialPort.Open();

                // This line is reached only if Open succeeded.
                flag = true;


                Cache.LogCache.AddTxt(_PortName + "串口打开成功");
            }
            catch (Exception ee)
            {
                Cache.LogCache.AddTxt("串口打开异常:" + ee.Message);
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        /// <returns></returns>
        public static bool CloseCom()
        {
            bool flag = false;
            try
            {
                // serialPort must not be null here. An exception from the check or from closing
                // makes the method return false.
                if (serialPort.IsOpen)
                    serialPort.Close();

                // The method also returns true when the port was already closed.
                flag = true;
            }
            catch (Exception)
            {
                flag = false;
            }
          
            return flag;
        }

        /// <summary>
        /// SendBuffer and GetBuffer share this lock so that only one of them uses the port at a
        /// time.
        /// </summary>
        private static object serialLocker = new object();
        
        /// <summary>
        /// 发送命令,并返回结果
        /// </summary>
        /// <param name="buffer">命令</param>
        /// <param name="sleepTime">等待应答的时间(毫秒)</param>
        /// <param name="isWait">是否等待并读取应答</param>
        /// <returns></returns>
        public static byte[] SendBuffer(byte[] buffer,int sleepTime,bool isWait=false)
        {
            // When no port has been created yet, the method returns a one-byte array rather than
            // null.
            if (serialPort == null)
            {
                return new byte[1];
            }

            //串口加锁 发送一个 在接收一个 
            lock (serialLocker)
            {
                try
                {
                    // In the wait mode, the method writes, sleeps, then reads whatever has
                    // arrived. Without it, the method only writes and returns null.
                    if (isWait)
                    {
                        //清空接收缓存
                        serialPort.DiscardInBuffer();
                        //发送字符串
                        serialPort.WriteTimeout = 200;
                        serialPort.Write(buffer, 0, buffer.Length);

                        LogHelper.WriteBufferSouce(buffer,"SendBuffer",1);

                        Cache.LogCache.AddBuffer(serialPort.PortName + " Send\t", buffer);

                        //等待应答
                        System.Threading.Thread.Sleep(sleepTime);
                       
                        //检查接收BUFFER长度
                        int byteCount = serialPort.BytesToRead;
                        // If nothing arrived within sleepTime, the method returns null. For
                        // example, a device that answers after 150 ms is missed when sleepTime is
                        // 100.
                        if (byteCount <= 0)
                        {
                            return null;
                        }

                        //读取数据
                        byte[] arrByte = new byte[byteCount];
                        // The read asks for exactly the byte count taken just above.
                        serialPort.ReadTimeout = 100;
                        serialPort.Read(arrByte, 0, byteCount);

                        Cache.LogCache.AddBuffer(serialPort.PortName + " reciveBuffer\t", arrByte);

                        LogHelper.WriteBufferSouce(arrByte, "ReadBuffer", 1);
                        //清空接收缓存
                        serialPort.DiscardInBuffer();

                        return arrByte;
                    }
                    else
                    {
                        //发送字符串
                        serialPort.WriteTimeout = 200;
                        serialPort.Write(buffer, 0, buffer.Length);

                        LogHelper.WriteBufferSouce(buffer, "SendBuffer", 1);

                        Cache.LogCache.AddBuffer(serialPort.PortName + " Send\t", buffer);
                    }

                }
                catch (Exception tt)
                {
                    // After the exception is logged, control falls through to return null. A
                    // failed send therefore looks the same to the caller as no reply.
                    LogHelper.WriteTxtSouce(tt.Message, serialPort.PortName + " SendBuffer Error", 1);
                }
            }


            // Reached after a send without waiting, or after an exception.
            return null;
        }

        /// <summary>
        /// Returns the bytes already waiting on the port without sending anything first. It returns
        /// null when nothing is pending or when the read fails.
        /// </summary>
        public static byte[] GetBuffer()
        {
            lock (serialLocker)
            {
                try
                {
                    //检查是否应答 应答内容是否正确
                    int byteCount = serialPort.BytesToRead;
                    // An empty receive buffer gives null, not an empty array.
                    if (byteCount == 0)
                    {
                        return null;
                    }

                    byte[] arrByte = new byte[byteCount];
                    serialPort.Read(arrByte, 0, byteCount);

                    Cache.LogCache.AddBuffer(serialPort.PortName + " reciveBuffer\t", arrByte);

                    LogHelper.WriteBufferSouce(arrByte, "reciveBuffer", 1);
                    return arrByte;
                }
                catch (Exception ee)
                {
                    Cache.LogCache.AddTxt(" GetBuffer Error:" + ee.Message);
                    // On a read error, the port is rebuilt from the saved settings while the lock
                    // is still held. ReOpenCom itself takes no lock.
                    ReOpenCom();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when no port has been created yet, and otherwise the port's current open
        /// state.
        /// </summary>
        public static bool GetSeriaState()
        {
            if (serialPort == null)
            {
                return false;
            }

            return serialPort.IsOpen;
        }

    }
}
