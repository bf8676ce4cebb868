using System.Collections.Generic;
using AddrbasedataModel;
using AddrbasedataDAL;

namespace AddrbasedataBLL
{
    public class GoodLink:AddrbasedataDAL.GoodLink
    {
        private static bool IsRun = false;
        private static Queue<AddrbasedataModel.GoodLink> Insert_Queue = new Queue<AddrbasedataModel.GoodLink>();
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
            while (IsRun)
            {
                System.Threading.Thread.Sleep(1000);
                while (Insert_Queue.Count > 0)
                {
                    AddrbasedataModel.GoodLink item = Insert_Queue.Dequeue();
                    AddrbasedataDAL.GoodLink.Insert_GoodLink(item);
                    System.Threading.Thread.Sleep(50);
                }
            }
        }
    }
}
