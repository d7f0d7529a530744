using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EVTELIN.Src.Comn;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;

namespace EVTELIN.Src.Printing.Printer
{
  public class SerialPrinter : PrinterBase
  {
    #region DLL Import
    // Structure and API declarions: 
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class DOCINFOA
    {
      [MarshalAs(UnmanagedType.LPStr)]
      public string pDocName;
      [MarshalAs(UnmanagedType.LPStr)]
      public string pOutputFile;
      [MarshalAs(UnmanagedType.LPStr)]
      public string pDataType;
    }
    #region winspool.Drv functions
    /// <summary>
    /// The OpenPrinter function retrieves a handle that identifies a specified printer or print server.
    /// </summary>
    /// <param name="szPrinter">Pointer to a null-terminated string that specifies the name of the printer or print server.</param>
    /// <param name="hPrinter">Pointer to a HANDLE variable that receives the handle identifying the open printer or print server.</param>
    /// <param name="pd">Reserved; must be NULL</param>
    /// <returns></returns>
    [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

    /// <summary>
    /// Methods
    /// The ClosePrinter function closes an open printer object and releases the resources allocated for the object while maintaining a count called 
    /// the usage count for each printer,(The usage count per printer no of times openprinter is called for the same printer)
    /// </summary>
    /// <param name="hPrinter"></param>
    /// <returns></returns>
    [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    public static extern bool ClosePrinter(IntPtr hPrinter);

    /// <summary>
    /// The StartDocPrinter function notifies the spooler that a document is to be spooled for printing.
    /// </summary>
    /// <param name="hPrinter">Handle to the printer. The OpenPrinter function retrieves this handle.</param>
    /// <param name="level"></param>
    /// <param name="di">Pointer to DOCINFO structure that contains the file name of the document that is to be printed, the name of the source 
    /// device driver, and the names of the output file and data type. </param>
    /// <returns></returns>
    [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

    /// <summary>
    /// The EndDocPrinter function ends a print job by ending any pending page and closing the spool file.
    /// </summary>
    /// <param name="hPrinter">Handle to the printer. You obtain the handle by opening the printer through a call to the OpenPrinter function.</param>
    /// <returns></returns>
    [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    public static extern bool EndDocPrinter(IntPtr hPrinter);

    /// <summary>
    /// The StartPagePrinter function notifies the spooler that a page is about to be spooled. 
    /// This function is used by raster printer drivers. 
    /// For vector printer drivers, you should use the StartDocPrinter function instead.
    /// </summary>
    /// <param name="hPrinter">Handle to the printer. You obtain this handle by calling the OpenPrinter function.</param>
    /// <returns></returns>
    [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    public static extern bool StartPagePrinter(IntPtr hPrinter);

    /// <summary>
    /// The EndPagePrinter function notifies the spooler that the application is ending the current page.
    /// </summary>
    /// <param name="hPrinter">Handle to the printer. You obtain this handle by calling the OpenPrinter function.</param>
    /// <returns></returns>
    [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    public static extern bool EndPagePrinter(IntPtr hPrinter);

    /// <summary>
    /// The WritePrinter function writes data to the printer.
    /// </summary>
    /// <param name="hPrinter">Handle to the printer. You obtain this handle by calling the OpenPrinter function.</param>
    /// <param name="pBytes">Handle to a buffer containing the characters to the written</param>
    /// <param name="dwCount">Specifies the number of bytes to write.</param>
    /// <param name="dwWritten">Pointer to a DWORD variable that receives the number of bytes written.</param>
    /// <returns></returns>
    [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
    public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
    #endregion
    #endregion

    private string _portName { get; set; }
    private int _baudRate { get; set; }
    private int _parity { get; set; }
    private int _stopBits { get; set; } = 1;
    private int _dataBits { get; set; } = 8;
    private int _handShake { get; set; }
    private bool _rtsEnable { get; set; } = true;
    private bool _dtrEnable { get; set; } = true;
    private int _interval { get; set; } = 200;

    /// <summary>
    /// Line settings other than port and baud rate come from serial.json in the working directory.
    /// If the file is missing, it is created with defaults. Any failure is swallowed and the fields
    /// not read yet keep those same defaults.
    /// </summary>
    public SerialPrinter(PrinterSetting setting, bool usePrintWorker) : base(setting, usePrintWorker)
    {
      try
      {
        JObject config = null;
        if (!File.Exists("serial.json"))
        {
          JObject defaultConfig = new JObject(
            new JProperty("Parity", 0),
            new JProperty("StopBits", 1),
            new JProperty("DataBits", 8),
            new JProperty("Handshake", 0),
            new JProperty("Rts", true),
            new JProperty("Dtr", true),
            new JProperty("Interval", 200)
          );

          using (StreamWriter sw = File.CreateText("serial.json"))
          using (JsonTextWriter writer = new JsonTextWriter(sw))
          {
            defaultConfig.WriteTo(writer);
          }
        }

        // A key missing from the file falls back to the same defaults used when the file is
        // created. Convert.ToInt16 throws if a value is above 32767.
        config = JObject.Parse(File.ReadAllText("serial.json"));
        _parity = config["Parity"] == null ? 0 : Convert.ToInt16(config["Parity"]);
        _stopBits = config["StopBits"] == null ? 1 : Convert.ToInt16(config["StopBits"]);
        _dataBits = config["DataBits"] == null ? 8 : Convert.ToInt16(config["DataBits"]);
        _handShake = config["Handshake"] == null ? 0 : Convert.ToInt16(config["Handshake"]);
        _rtsEnable = config["Rts"] == null ? true : Convert.ToBoolean(config["Rts"]);
        _dtrEnable = config["Dtr"] == null ? true : Convert.ToBoolean(config["Dtr"]);
        _interval = config["Interval"] == null ? 200 : Convert.ToInt16(config["Interval"]);

        Util.consoleLog($"@@@ portname: {Setting.PrinterPort}, baudrate: {Setting.BaudRate}, parity: {_parity}, stopbit: {_stopBits}, databit: {_dataBits}, handshake: {_handShake}, rts: {_rtsEnable}, dtr: {_dtrEnable}, interval: {_interval}");

      }
      catch { }
    }

    /// <summary>
    /// 프린터 연결 타입으로 시리얼 포트와 드라이버 포트를 구분하여 출력한다
    /// </summary>
    /// <date>2022/06/02</date>
    /// <param name="bytes"></param>
    protected override void Write(byte[] bytes)
    {
      // Any other connector type writes nothing.
      if(Setting.connectorType==ConnectorType.COM) Serial_Write(bytes);
      else if(Setting.connectorType == ConnectorType.DRIVER) Dirver_Write(bytes);
    }

    /// <summary>
    /// 드라이버 포트를 사용하는 프린터로 데이터를 보낸다
    /// </summary>
    /// <date>2022/06/02</date>
    /// <param name="szPrinterName"></param>
    /// <param name="pBytes"></param>
    /// <param name="dwCount"></param>
    /// <returns></returns>
    public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
    {
      Int32 dwError = 0;
      Int32 dwWritten = 0;
      IntPtr hPrinter = new IntPtr(0);
      DOCINFOA di = new DOCINFOA();
      bool bSuccess = false;

      //-- Open the printer.
      di.pDocName = "PC POS DOC";
      di.pDataType = "RAW";
      // Each step below runs only if the previous one succeeded. Every opened handle, doc and page
      // is closed again in reverse order.
      if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
      {
        if (StartDocPrinter(hPrinter, 1, di))
        {
          //-- Start a page.
          if (StartPagePrinter(hPrinter))
          {
            //-- Write your bytes.
            bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
            EndPagePrinter(hPrinter);
          }
          EndDocPrinter(hPrinter);
        }
        ClosePrinter(hPrinter);
      }
      if (!bSuccess)
      {
        dwError = Marshal.GetLastWin32Error();
      }
      return bSuccess;
    }

    /// <summary>
    /// PartialCut
    /// </summary>
    /// <date>2022/06/08</date>
    /// <param name="feedLength"></param>
    /// <returns></returns>
    public bool PartialCut(byte feedLength)
    {
      byte[] cuttingCmd = new byte[12];
      bool bSuccess = false;
      IntPtr pBytes = new IntPtr(0);
      // Only the first 4 bytes of the 12-byte buffer are sent: GS V B followed by the feed length.
      int len = 4;

      // Cut partially
      cuttingCmd[0] = 0x1D;  // GS
      cuttingCmd[1] = 0x56;  // V
      cuttingCmd[2] = 0x42;  // B +++
      cuttingCmd[3] = feedLength;

      pBytes = Marshal.AllocCoTaskMem(len);
      Marshal.Copy(cuttingCmd, 0, pBytes, len);
      bSuccess = SendBytesToPrinter(Setting.PrinterDriver, pBytes, len);
      Marshal.FreeCoTaskMem(pBytes);

      return bSuccess;
    }

    /// <summary>
    /// 커넥터 타입이 Driver 일때 실행되는 프린터 출력 함수
    /// </summary>
    /// <date>2022/06/08</date>
    /// <param name="bytes"></param>
    public void Dirver_Write(byte[] bytes)
    {
      // The job's bytes are copied unchanged, as PartialCut sends its command.
      IntPtr pBytes = Marshal.AllocCoTaskMem(bytes.Length);
      Marshal.Copy(bytes, 0, pBytes, bytes.Length);
      SendBytesToPrinter(Setting.PrinterDriver, pBytes, bytes.Length);
      Marshal.FreeCoTaskMem(pBytes);
    }


    /// <summary>
    /// 커넥터 타입이 COM 일때 실행되는 프린터 출력 함수
    /// </summary>
    /// <date>2022/06/08</date>
    /// <param name="bytes"></param>
    public void Serial_Write(byte[] bytes)
    {
      using (SerialPort serialPort = new SerialPort())
      {
        serialPort.PortName = Setting.PrinterPort;
        // A null baud rate falls back to 9600.
        serialPort.BaudRate = Setting.BaudRate == null ? 9600 : (int)Setting.BaudRate;
        serialPort.Parity = (Parity)_parity;
        serialPort.StopBits = (StopBits)_stopBits;
        serialPort.DataBits = _dataBits;
        serialPort.Handshake = (Handshake)_handShake;
        serialPort.RtsEnable = _rtsEnable;
        serialPort.DtrEnable = _dtrEnable;

        try
        {
          Util.consoleLog("@@@ Try open serialport : " + serialPort.PortName);
          serialPort.Open();
        }
        catch (UnauthorizedAccessException ex)
        {
          Util.consoleLog("@@@ UnauthorizedAccessException: SerialPort open fail!!");
          App.fnExceptionSendSentry(ex);
          // The port is held by another process. Only when the POS allows it, the holding handle
          // is closed with the Handle tool, and the open is retried once after _interval ms.
          if(Util.PosInfo.IsSerialPortForceClosable)
          {
            Dictionary<string, string> portNameDic = GetSerialComm();
            string targetPort = serialPort?.PortName;
            string deviceName;
            portNameDic.TryGetValue(targetPort, out deviceName);
            // Ports not listed in the SERIALCOMM registry map cannot be freed, so the job is
            // dropped.
            if (string.IsNullOrEmpty(deviceName)) return;
            HandleExec(deviceName);
            System.Threading.Thread.Sleep(_interval);
            try
            {
              serialPort.Open();
            }
            catch (UnauthorizedAccessException ue)
            {
              Util.consoleLog("@@@ Serialport open failed again : " + ue.Message);
              return;
            }
          }
          else
          {
            return;
          }
        }

        try
        {
          using (BinaryWriter Writer = new BinaryWriter(serialPort.BaseStream))
          using (Timer FlushTimer = new Timer(50))
          {
            // Resets the byte counter and flushes. It is called directly after 200 or more bytes,
            // or by the 50 ms one-shot timer for shorter jobs.
            Flush write = (object s, ElapsedEventArgs e) =>
            {
              BytesWrittenSinceLastFlush = 0;
              FlushTimer.Stop();
              Writer.Flush();
            };
            FlushTimer.Elapsed += new ElapsedEventHandler(write);
            FlushTimer.AutoReset = false;

            int offset = 0;
            int bytesRemaining = bytes.Length;

            bool flushed = false;
            while (bytesRemaining > 0)
            {
              // Writes in chunks of at most 15000 bytes. For example, 32000 bytes go out as 15000,
              // 15000 and 2000.
              int count = Math.Min(_maxBytesPerWrite, bytesRemaining);
              Writer.Write(bytes, offset, count);
              BytesWrittenSinceLastFlush += count;
              if (BytesWrittenSinceLastFlush >= 200)
              {
                flushed = true;
                write?.Invoke(null, null);
              }
              offset += count;
              bytesRemaining -= count;
            }
            // A job under 200 bytes is flushed by the timer 50 ms later, not inline.
            if (!flushed)
            {
              FlushTimer?.Start();
            }

            // The 500 ms wait lets the timer flush and the device drain before the writer and port
            // are disposed.
            TaskUtil.Delay(500).Wait();
          }
          if (serialPort != null) serialPort.Close();
        }
        catch (Exception ex)
        {
          if (serialPort != null) serialPort.Close();
          App.fnExceptionSendSentry(ex);
        }
      }
    }



    /// <summary>
    /// 장비매니저에 등록된 시리얼통신 포트들을 조회한다.
    /// </summary>
    /// <date>2022/06/14</date>
    /// <returns>Dictionary<string, string></returns>
    public static Dictionary<string, string> GetSerialComm()
    {
      // The returned map is keyed by port name, such as a COM name, and holds the device name as
      // the value.
      Dictionary<string, string> portNameDic = new Dictionary<string, string>();
      Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
      Microsoft.Win32.RegistryKey hardwareKey = localMachine.OpenSubKey("HARDWARE");
      Microsoft.Win32.RegistryKey deviceMapKey = hardwareKey.OpenSubKey("DEVICEMAP");
      Microsoft.Win32.RegistryKey serialCommKey = deviceMapKey.OpenSubKey("SERIALCOMM");
      if (serialCommKey != null)
      {
        foreach (string valueName in serialCommKey.GetValueNames())
        {
          try
          {
            // If two devices report the same port, Add throws. The duplicate is reported and
            // skipped.
            portNameDic.Add((string)serialCommKey.GetValue(valueName), valueName);
          }
          catch (Exception ex)
          {
            App.fnExceptionSendSentry(ex);
          }
        }
      }
      serialCommKey?.Close();
      deviceMapKey.Close();
      hardwareKey.Close();
      return portNameDic;
    }

    private void HandleExec(object deviceName)
    {
      Util.consoleLog($"@@@ Handle Execute -a Start !!! {deviceName}");
      string fileNamePath = "handle.exe";
      OperatingSystem os = Environment.OSVersion;
      // Windows 11 reports as major version 10 with build 22000 or higher, and there a different
      // Handle executable is used.
      if (os.Version.Major == 10 && os.Version.Build >= 22000)
      {
        fileNamePath = "handle5.exe";
      }
      using (var process = new Process())
      {
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.CreateNoWindow = true;
        process.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
        process.StartInfo.FileName = Environment.CurrentDirectory + $"\\Handle\\{fileNamePath}";

        process.StartInfo.Arguments = $"-a {deviceName}";
        process.StartInfo.Verb = "runas";
        process.StartInfo.RedirectStandardOutput = true;
        process.StartInfo.RedirectStandardError = true;
        process.Start();

        HANDLE_RESULT result = new HANDLE_RESULT();

        while (!process.StandardOutput.EndOfStream)
        {
          string line = process.StandardOutput.ReadLine();
          if (string.IsNullOrEmpty(line) == false)
          {
            // The pattern captures the process image name ending in .exe, "pid: x", "type: x", and
            // any other "word: value" token.
            string searchPattern = @"([^\s]+(?=\.(exe|EXE))\.\2)|(pid: \S*)|(type: \S*)|(\w*: \S*)";
            MatchCollection collection = Regex.Matches(line, searchPattern);
            foreach (Match item in collection)
            {
              string data = item.Value.Trim();
              if (data.StartsWith("pid:"))
              {
                result.pid = data.Replace("pid:", "").Trim();
              }
              else if (data.StartsWith("type:"))
              {
                result.type = data.Replace("type:", "").Trim();
              }
              else
              {
                if (data.Contains(":"))
                {
                  // When a line has several "key: value" tokens, the last one on the last matching
                  // line wins.
                  string[] splitedData = data.Split(':');
                  if (splitedData.Length > 1)
                  {
                    result.hexKey = splitedData[0].Trim();
                    result.deviceName = splitedData[1].Trim();
                  }
                }
                else
                {
                  result.fileName = data;
                }

              }
            }
          }
        }

        process.WaitForExit();

        Util.consoleLog($"@@@ HANDLE_RESULT : {result}");
        Util.consoleLog("");
        Util.consoleLog("@@@ Handle Execute -c Start !!!");


        // Handle.exe -c <hexKey> -p <pid> -y


        using (var processSecond = new Process())
        {
          processSecond.StartInfo.UseShellExecute = false;
          processSecond.StartInfo.CreateNoWindow = true;
          processSecond.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
          processSecond.StartInfo.FileName = Environment.CurrentDirectory + $"\\Handle\\{fileNamePath}";

          // Closes the handle found above in the owning process without prompting. If nothing
          // matched, hexKey and pid are null and the arguments are empty.
          processSecond.StartInfo.Arguments = $"-c {result.hexKey} -p {result.pid} -y";
          processSecond.StartInfo.Verb = "runas";
          processSecond.StartInfo.RedirectStandardOutput = true;
          processSecond.StartInfo.RedirectStandardError = true;
          processSecond.Start();

          while (!processSecond.StandardOutput.EndOfStream)
          {
            string line = processSecond.StandardOutput.ReadLine();
            Util.consoleLog($"@@@ {line}");
          }
          // Waits at most 500 ms for the tool to exit.
          processSecond.WaitForExit(500);
        }
      }


    }

    /// <summary>
    /// Fields parsed from one Handle tool listing. Any of them stays null when not found.
    /// </summary>
    private struct HANDLE_RESULT
    {
      public string fileName;
      public string pid;
      public string type;
      public string hexKey;
      public string deviceName;
      public override string ToString()
      {
        return $"fileName: {fileName}, pid: {pid}, type: {type}, hexKey: {hexKey}, deviceName: {deviceName}";
      }
    }

  }
}
