/*
 * Holds a list of distinct observers and a changed flag, and calls each observer's update only
 * when setChanged has been called since the last delivery.
 */
using System;
using System.Collections;

namespace com.prideren.zenberix.om
{
	internal class Observable
	{
		private ArrayList oObserverList;

        private bool changed;

        public Observable()
        {
            this.oObserverList = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());
        }
        
        public virtual void  addObserver(Observer o)
        {
            lock (this)
            {
                if (o == null)
                    throw new System.NullReferenceException();
                // A null observer is rejected, and adding one that is already listed does nothing,
                // so it is never called twice for one notification.
                if (!oObserverList.Contains(o))
                    oObserverList.Add(o);
            }
        }
        
        public virtual void  deleteObserver(Observer oObs)
        {
            lock (this)
            {
                if (oObserverList.Contains(oObs))
                    oObserverList.Remove(oObs);
            }
        }
        
        public virtual void  notifyObservers()
        {
            notifyObservers(null);
        }
        
        public virtual void  notifyObservers(System.Object arg)
        {
            System.Object[] oArrayLocal;
            lock (this)
            {
                // Without a prior setChanged this returns at once, so callers must mark a change
                // before notifying.
                if (!changed)
                    return ;
                // copy the list
                oArrayLocal = oObserverList.ToArray();
                // The flag is cleared before any update runs, so an observer that calls setChanged
                // during its callback starts a fresh round instead of being lost.
                clearChanged();
            } // discard lock...
            // Callbacks run on a copy taken under the lock, outside it, so observers may add or
            // remove observers meanwhile; the order is newest first, so with A, B, C added C is
            // called, then B, then A.
            for (int i = oArrayLocal.Length - 1; i >= 0; i--)
            {
                ((Observer) oArrayLocal[i]).update(this, arg);
            }
        }
        
        public virtual void  deleteObservers()
        {
            lock (this)
            {
                int iCount = oObserverList.Count;
                oObserverList.RemoveRange(0, iCount);
            }
        }
        
        protected internal virtual void  setChanged()
        {
            lock (this)
            {
                changed = true;
            }
        }
        
        protected internal virtual void  clearChanged()
        {
            lock (this)
            {
                changed = false;
            }
        }
        
        public virtual bool hasChanged()
        {
            lock (this)
            {
                return changed;
            }
        }
        
        public virtual int countObservers()
        {
            lock (this)
            {
                return oObserverList.Count;
            }
        }
    }
}
