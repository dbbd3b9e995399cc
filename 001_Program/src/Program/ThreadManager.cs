using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Renvotia.Feed.Welteno.To.WelvoRix
{    
    enum threadType
    {
        TCP, Saxo, Lmax, startLmax, Memory, Welteno, CQG
    }

    class ThreadManager
    {
        public static ThreadManager tMan;
        private Dictionary<threadType,Thread> threadList;

        public ThreadManager()
        {
            threadList = new Dictionary<threadType, Thread>();
        }

        public Thread addThread(ThreadStart start,threadType type)
        {
            if (threadList.Keys.Contains(type)) removeThread(threadList[type], type);
            Thread thrd = new Thread(start);
            threadList.Add(type,thrd);
            return thrd;
        }

        public void closeThreads()
        {
            foreach(Thread thrd in threadList.Values)
            {
                thrd.Abort();
            }
            threadList.Clear();
        }

        public Dictionary<threadType,Thread> getThreadList()
        {
            return threadList;
        }

        public int removeThread(Thread _thread,threadType type)
        {
            try
            {
                if (threadList.Keys.Contains(type))
                {
                    threadList.Remove(type);
                    _thread.Abort();
                }
            }
            catch
            { }
            return threadList.Count;
        }

    }
}
