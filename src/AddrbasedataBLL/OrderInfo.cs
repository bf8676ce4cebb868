/*
 * Writes OrderInfo rows asynchronously. Producers call BeginInsert, which only enqueues, and a
 * thread created in StartUp inserts queued items through the DAL. The thread sleeps one second per
 * pass, then empties the queue with a 50 ms pause between inserts, and it repeats until
 * AboutThread clears IsRun.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using AddrbasedataModel;
using AddrbasedataDAL;

namespace AddrbasedataBLL
{
    public class OrderInfo:AddrbasedataDAL.OrderInfo
    {
        private static bool IsRun = false;
        private static ConcurrentQueue<AddrbasedataModel.OrderInfo> Insert_Queue = new ConcurrentQueue<AddrbasedataModel.OrderInfo>();
        public static void StartUp()
        {
            IsRun = true;
            System.Threading.Thread insertTh = new System.Threading.Thread(new System.Threading.ThreadStart(InsertThread));
            insertTh.Start();
        }

        public static void AboutThread()
        {
            IsRun = false;
        }

        public static void BeginInsert(AddrbasedataModel.OrderInfo Item)
        {
            Insert_Queue.Enqueue(Item);
        }

        private static void  InsertThread()
        {
            while (IsRun)
            {
                System.Threading.Thread.Sleep(1000);
                AddrbasedataModel.OrderInfo item;
                while (Insert_Queue.TryDequeue(out item))
                {
                    // Each dequeued item goes to the DAL once. Nothing here re-queues an item when
                    // the insert returns or throws.
                    AddrbasedataDAL.OrderInfo.Insert_OrderInfo(item);
                    System.Threading.Thread.Sleep(50);
                }
            }
        }
    }
}
