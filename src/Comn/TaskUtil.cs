/*
 * Returns a task that completes once, on a timer thread, after the given number of milliseconds;
 * AutoReset false keeps the timer from firing again.
 */
using System.Threading.Tasks;

namespace EVTELIN.Src.Comn {
    public class TaskUtil {
        public static Task Delay(double milliseconds) {
            var tcs = new TaskCompletionSource<bool>();
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Elapsed += (obj, args) => {
                tcs.TrySetResult(true);
            };
            timer.Interval = milliseconds;
            timer.AutoReset = false;
            timer.Start();

            return tcs.Task;
        }
    }
}
