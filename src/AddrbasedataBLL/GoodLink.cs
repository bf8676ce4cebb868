/*
 * Accepts GoodLink items through BeginInsert and writes them later from a thread that StartUp
 * launches. The queue and the IsRun flag are static, so every caller shares them. The thread
 * sleeps one second per pass, then inserts each queued item through the DAL with a 50 ms pause.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using AddrbasedataModel;
using AddrbasedataDAL;

namespace AddrbasedataBLL
{
    public class GoodLink:AddrbasedataDAL.GoodLink
    {
        private static bool IsRun = false;
        private static ConcurrentQueue<AddrbasedataModel.GoodLink> Insert_Queue = new ConcurrentQueue<AddrbasedataModel.GoodLink>();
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

        public static void BeginInsert(AddrbasedataModel.GoodLink Item)
        {
            Insert_Queue.Enqueue(Item);
        }

        private static void  InsertThread()
        {
            // The loop checks IsRun only between passes, so AboutThread takes effect after the
            // current sleep and drain.
            while (IsRun)
            {
                System.Threading.Thread.Sleep(1000);
                AddrbasedataModel.GoodLink item;
                while (Insert_Queue.TryDequeue(out item))
                {
                    AddrbasedataDAL.GoodLink.Insert_GoodLink(item);
                    System.Threading.Thread.Sleep(50);
                }
            }
        }
    }
}
