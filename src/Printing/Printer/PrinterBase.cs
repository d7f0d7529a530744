/*
 * A base printer that filters print jobs by its setting and delivers them to a virtual Write.
 * Print checks PrinterUsed and the per-format flag, then submits the bytes once per configured
 * copy. Copies either go to a bounded queue drained by one dedicated worker thread, or each gets
 * its own thread-pool work item.
 */
using EVTELIN.Src.Comn;
using System;
using System.Threading;

namespace EVTELIN.Src.Printing.Printer
{
  public class PrinterBase : IDisposable
  {
    private bool disposedValue;

    private Thread printWorker;
    private readonly bool usePrintWorker;

    private SizeQueue<byte[]> printQueue = new SizeQueue<byte[]>(100);

    public bool KeepProcessing { get; set; }
    public PrinterSetting Setting { get; set; }
    protected readonly int _maxBytesPerWrite = 15000;

    protected int BytesWrittenSinceLastFlush { get; set; } = 0;

    public PrinterBase(PrinterSetting setting, bool usePrintWorker)
    {
      Setting = setting;

      if (usePrintWorker)
      {
        KeepProcessing = true;
        printWorker = new Thread(ProcessQueue);
        printWorker.Start();
      }
      this.usePrintWorker = usePrintWorker;
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        if (disposing)
        {
          OverridableDispose();
        }

        disposedValue = true;
      }
    }

    ~PrinterBase()
    {
      Dispose(disposing: false);
    }

    public void Dispose()
    {
      Dispose(disposing: true);
      GC.SuppressFinalize(this);
    }

    protected virtual void OverridableDispose()
    {
    }

    protected delegate void Flush(object sender, System.Timers.ElapsedEventArgs e);

    public void Print(Prints prints)
    {
      if (Setting.PrinterUsed == false) return;

      int printCnt = 0;
      // A format not listed here leaves printCnt at 0, so nothing prints, and a quantity of 0 or
      // less does the same. For example, RECEIPT with quantity 2 submits the same array twice.
      switch (prints.format)
      {
        case PrintFormat.RECEIPT:
          if (Setting.PrintReceipt == false) return;
          printCnt = Setting.PrintReceiptQuantity;
          break;
        case PrintFormat.ORDERECEIPT:
          if (Setting.PrintOrderReceipt == false) return;
          printCnt = Setting.PrintOrderReceiptQuantity;
          break;
        case PrintFormat.ORDERSHEET:
          if (Setting.PrintOrderSheet == false) return;
          printCnt = Setting.PrintOrderSheetQuantity;
          break;
        case PrintFormat.TEST:
          DoPrint(prints.data);    // 테스트프린트는 루프도 없음  
          return;
      }
      for (int j = 0; j < printCnt; j++)
      {
        DoPrint(prints.data);
      }
    }

    private void DoPrint(byte[] bytes)
    {
      if (usePrintWorker)
      {
        AddPrintItem(bytes);
      }
      else
      {
        // Each copy gets its own work item, so copies can run concurrently and finish in any
        // order. Exceptions are logged inside the item, so they do not escape on the pool thread.
        ThreadPool.QueueUserWorkItem(delegate
        {
          try
          {
            Write(bytes);
          }
          catch (Exception ex)
          {
            App.fnExceptionSendSentry(ex);
            Util.consoleLog(ex);
          }
        });
      }
    }

    /// <summary>
    /// The default does nothing, so a subclass that does not override it discards every job.
    /// </summary>
    protected virtual void Write(byte[] bytes)
    {
    }

    private void AddPrintItem(byte[] bytes)
    {
      printQueue.Enqueue(bytes);
    }

    private void ProcessQueue()
    {
      while (KeepProcessing)
      {
        while (printQueue.Count > 0)
        {
          try
          {
            // A failing job is reported and skipped, so one bad write does not end the worker
            // loop.
            Write(printQueue.Dequeue());
          }
          catch (Exception ex)
          {
            App.fnExceptionSendSentry(ex);
          }
        }
        // A thread joining itself never completes, so this always waits the full 2 seconds. A job
        // queued just after a drain can wait that long.
        Thread.CurrentThread.Join(2000);  // 대기시간을 2초로 수정 2022.11.24 프린터 프로세스가 작동되지 않은 채로 종료되는 문제를 회피하기위해서 이곳에서 처리
      }
    }
  }
}
