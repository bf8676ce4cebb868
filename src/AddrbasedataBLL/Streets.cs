/*
 * Buffers Streets records in a static queue and passes them one by one to Insert_Streets on a
 * background thread, so BeginInsert returns without waiting. Items are only written after StartUp
 * has run; AboutThread clears the shared IsRun flag, and the loop stops once its current drain
 * finishes.
 */
using AddrbasedataModel;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace AddrbasedataBLL
{
    public class Streets : AddrbasedataDAL.Streets
    {
        private static bool IsRun = false;
        private static ConcurrentQueue<AddrbasedataModel.Streets> Insert_Queue = new ConcurrentQueue<AddrbasedataModel.Streets>();
        public new static void StartUp()
        {
            IsRun = true;
            System.Threading.Thread newThread = new System.Threading.Thread(InsertThread);
            newThread.Start();
        }
        public static void AboutThread()
        {
            IsRun = false;
        }
        public static void BeginInsert(AddrbasedataModel.Streets Item)
        {
            Insert_Queue.Enqueue(Item);
        }
        private static void InsertThread()
        {
            while (IsRun)
            {
                // Polls once a second, then empties the queue with a 50 ms pause between inserts.
                System.Threading.Thread.Sleep(1000);
                AddrbasedataModel.Streets item;
                while (Insert_Queue.TryDequeue(out item))
                {
                    Insert_Streets(item);
                    System.Threading.Thread.Sleep(50);
                }
            }
        }
    }
}
