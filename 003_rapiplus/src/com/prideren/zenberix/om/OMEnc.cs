/*
 * Keeps a registry that maps lexical references to page class names, plus an ordered list of
 * packages used to resolve names that have no dot. OMgetObject looks up the page name for a
 * reference, then getObject tries the Type cache, the fully qualified name, or each package prefix
 * in turn. createInstance finds the Type in the calling assembly or in any loaded assembly, caches
 * it by page name while caching is on, and instantiates it. Pages and packages must be registered
 * before OMgetObject can resolve them. Per-page success and failure counts and a reference count
 * are kept alongside.
 */
using System;
using System.Collections;
using System.Reflection;

namespace com.prideren.zenberix.om
{

internal class OMEnc : OMPrimal
{
		/// <summary>
        /// The Enc type identified with this enc.
		/// </summary>
		/// <remarks>
        /// This integer value indicates whether this enc will be used to identify a callback or a page.
		/// </remarks>
    public const int CALLBACK_TYPE = 1;
        /// <summary>
        /// The Page type identified with this enc.
		/// </summary>
		/// <remarks>
        /// This integer value indicates whether this enc will be used to identify a page or a callback.
		/// </remarks>
    public const int PAGE_TYPE = 2;
    /// <summary>
    /// OBJFACTORY has the same value as PAGE_TYPE, 2.
    /// </summary>
    public const int OBJFACTORY = PAGE_TYPE;
    protected internal string PRO_sName;
    /// <summary>
    /// Package names are tried in insertion order by getUnqualifiedObject.
    /// </summary>
    protected internal ArrayList PRO_oPackageList;
    protected internal int PRO_iType;
    /// <summary>
    /// The count is changed under lock(this); nothing here stops it from going below zero.
    /// </summary>
    protected internal int PRO_iRefCount;
    /// <summary>
    /// The key is the page name, not the lexical reference, and the value is a Type. createInstance
    /// fills it and getCachedObject reads it.
    /// </summary>
    protected internal IDictionary PRO_oPageCache;
    protected internal bool PRO_bCacheable;
    /// <summary>
    /// Counts are boxed ints, created on the first increment for a page.
    /// </summary>
    protected internal IDictionary PRO_oPageSuccessMeters;
    protected internal IDictionary PRO_oPageFailureMeters;
    /// <summary>
    /// Maps page references to page names.
    /// </summary>
    protected internal IDictionary PRO_oPageMap;
    /// <summary>
    /// Holds the insertion order of references, which the hashtable in PRO_oPageMap does not keep;
    /// both are updated together.
    /// </summary>
    protected internal IList PRO_oPageList;

/******************************************************/
public OMEnc(string sName, int iType)
{
    // Only the name is checked; iType is stored without being compared with the type constants.
    if (sName == null)
    {
        throw OMErrors.OMcreate(OMErrors.OM_BADARG, this, "OMEnc");
    }

    PRO_sName = sName;
    PRO_oPackageList = new ArrayList();
    PRO_iType = iType;
    PRO_iRefCount = 0;

    // Synchronized wrappers make single operations thread-safe, but a read followed by a write
    // still needs an explicit lock, as in OMincSuccessMeters.
    PRO_oPageCache = Hashtable.Synchronized(new Hashtable());
    PRO_bCacheable = true;
    PRO_oPageSuccessMeters = Hashtable.Synchronized(new Hashtable());
    PRO_oPageFailureMeters = Hashtable.Synchronized(new Hashtable());
    PRO_oPageMap = Hashtable.Synchronized(new Hashtable());
    PRO_oPageList = new ArrayList();
}

/******************************************************/
		
/******************************************************/
public virtual  void  OMsetCacheable()
{
    lock (this)
    {
        PRO_bCacheable = true;
    }
}
		

/******************************************************/
public virtual  void  OMclearCacheable()
{
    lock (this)
    {
        PRO_bCacheable = false;
    }
}
		

/******************************************************/
public virtual  void  OMflushCache()
{
    lock (this)
    {
        PRO_oPageCache.Clear();
    }
}
		

/******************************************************/
public virtual  bool OMgetCacheable()
{
    return PRO_bCacheable;
}
		

/******************************************************/
public virtual  int OMgetCacheSize()
{
    // Counts the page names whose Type was resolved while caching was on and that have not been
    // flushed since.
    return PRO_oPageCache.Count;
}
		

/******************************************************/
public virtual  string OMgetName()
{
    return PRO_sName;
}
		

/******************************************************/
public virtual  int OMgetType()
{
    return PRO_iType;
}
		

/******************************************************/
public virtual  void  OMincRefCount()
{
    lock (this)
    {
        PRO_iRefCount++;
    }
}
		

/******************************************************/
public virtual  void  OMdecRefCount()
{
    lock (this)
    {
        PRO_iRefCount--;
    }
}
		

/******************************************************/
public virtual  int OMgetRefCount()
{
    return PRO_iRefCount;
}
		

/******************************************************/
public virtual  IDictionary OMgetSuccessMeters()
{
    return PRO_oPageSuccessMeters;
}
		

/******************************************************/
public virtual  IDictionary OMgetFailureMeters()
{
    return PRO_oPageFailureMeters;
}
		

/******************************************************/
public virtual  void  OMincSuccessMeters(string sPage)
{
    int iCount = 0;
    // The lock makes the read and the write one step. The first call for "Login" stores 1; the
    // second reads 1 and stores 2.
    lock (PRO_oPageSuccessMeters)
    {
        if (PRO_oPageSuccessMeters.Contains(sPage))
        {
            iCount = (int) PRO_oPageSuccessMeters[sPage];
        }
        iCount++;
        PRO_oPageSuccessMeters[sPage] = iCount;
    }
}
		

/******************************************************/
public virtual  void  OMincFailureMeters(string sPage)
{
    int iCount = 0;
    lock (PRO_oPageFailureMeters)
    {
        if (PRO_oPageFailureMeters.Contains(sPage))
        {
            iCount = (int) PRO_oPageFailureMeters[sPage];
        }
        iCount++;
        PRO_oPageFailureMeters[sPage] = iCount;
    }
}
		

/******************************************************/
public virtual  bool OMaddPageRef(string sLexRef, string sPage)
{
    lock (this)
    {
        // Empty strings are rejected as well as nulls.
        if (sLexRef == null || sLexRef.Length == 0 || sPage == null || sPage.Length == 0)
        {
            throw OMErrors.OMcreate(OMErrors.OM_BADARG, this, "OMaddPageRef");
        }
        // A duplicate reference leaves the existing mapping as it is and returns false rather than
        // throwing.
        if (PRO_oPageMap.Contains(sLexRef))
        {
            return false;
        }
        PRO_oPageMap[sLexRef] = sPage;
        PRO_oPageList.Add(sLexRef);
        return true;
    }
}

/******************************************************/
		
/******************************************************/
public virtual  bool OMaddPageRef(string sPage)
{
    // Registers the page under its own name, so "Login" maps to "Login".
    return OMaddPageRef(sPage, sPage);
}
		

/******************************************************/
public virtual  void  OMremovePageRef(string sLexRef)
{
    lock (this)
    {
        if (sLexRef == null)
        {
            throw OMErrors.OMcreate(OMErrors.OM_BADARG, this, "OMremovePageRef");
        }
        if (!PRO_oPageMap.Contains(sLexRef))
        {
            throw OMErrors.OMcreate(OMErrors.OM_NOEXIST, this, "OMremovePageRef");
        }
        PRO_oPageMap.Remove(sLexRef);
        // ArrayList.Remove drops the first match; OMaddPageRef blocks duplicates, so there is only
        // one.
        PRO_oPageList.Remove(sLexRef);
    }
}
		

/******************************************************/
public virtual  IList OMgetPageList()
{
    // Returns a copy, so changes the caller makes do not reach the internal list.
    return new ArrayList(PRO_oPageList);
}
		

/******************************************************/
public virtual  void  OMaddPackage(string sPackage)
{
    lock (this)
    {
        if (sPackage == null)
        {
            throw OMErrors.OMcreate(OMErrors.OM_BADARG, this, "OMaddPackage");
        }

        // ArrayList.Contains uses Equals, so package names are compared by string value.
        if (PRO_oPackageList.Contains(sPackage))
        {
            throw OMErrors.OMcreate(OMErrors.OM_EXISTS, this, "OMaddPackage");
        }

        PRO_oPackageList.Add(sPackage);
    }
}
		

/******************************************************/
public virtual  void  OMremovePackage(string sPackage)
{
    lock (this)
    {
        if (sPackage == null)
        {
            throw OMErrors.OMcreate(OMErrors.OM_BADARG, this, "OMremovePackage");
        }

        if (!PRO_oPackageList.Contains(sPackage))
        {
            throw OMErrors.OMcreate(OMErrors.OM_NOEXIST, this, "OMremovePackage");
        }

        PRO_oPackageList.Remove(sPackage);
    }
}

/******************************************************/
		
/******************************************************/
public virtual  IList OMgetPackageList()
{
    return new ArrayList(PRO_oPackageList);
}

/******************************************************/

/******************************************************/
public virtual  object OMgetObject(string sLexRef)
{
    lock (this)
    {
        string sPage = null;
        // An unregistered reference yields null from the map and becomes OM_NOEXIST. The whole
        // lookup runs under lock(this), so lookups on one enc run one at a time.
        if ((sPage = getConfiguredPage(sLexRef)) == null)
        {
            throw OMErrors.OMcreate(OMErrors.OM_NOEXIST, this, "OMgetObject");
        }
        return getObject(sPage);
    }
}

/******************************************************/
		
/******************************************************/
public string OMgetPageHelp(string sPage)
{
    // sPage goes through OMgetObject as a lexical reference, so it must be registered. The cast
    // throws InvalidCastException if the resolved class is not an OMPage.
    return((OMPage) OMgetObject(sPage)).OMgetHelp();
}

/******************************************************/

/******************************************************/
protected internal virtual  object getObject(string sPage)
{
    object oObject = null;

    // A cache hit skips the type search, but a new instance is still created on each call, because
    // the cache holds Types, not objects.
    if ((oObject = getCachedObject(sPage)) == null)
    {
        // Any dot makes the name qualified. "Acme.Login" is looked up as it stands, while "Login"
        // is tried with each package prefix.
        if (isFullyQualifiedPage(sPage))
        {
            oObject = getQualifiedObject(sPage);
        }
        else
        {
            oObject = getUnqualifiedObject(sPage);
        }
    }

    // Both lookup paths return null when nothing is found; that becomes a single OM_NOEXIST here.
    if (oObject == null)
    {
        throw OMErrors.OMcreate(OMErrors.OM_NOEXIST, this, "OMgetObject");
    }

    return oObject;
}

/******************************************************/

/******************************************************/
protected internal virtual  string getConfiguredPage(string sLexRef)
{
    if (sLexRef == null)
    {
        throw OMErrors.OMcreate(OMErrors.OM_BADARG, this, "getConfiguredPage");
    }
    // The Hashtable indexer returns null for a missing key, and OMgetObject turns that into
    // OM_NOEXIST.
    return (string) PRO_oPageMap[sLexRef];
}

/******************************************************/

/******************************************************/
protected internal virtual  bool isFullyQualifiedPage(string sPage)
{
    // A leading or trailing dot also counts as qualified.
    if (sPage.IndexOf((char) '.') == - 1)
    {
        return false;
    }
    return true;
}

/******************************************************/

/******************************************************/
protected internal virtual  object getUnqualifiedObject(string sPage)
{
    object oObject = null;
    string sPackage = null;
    IEnumerator itr = PRO_oPackageList.GetEnumerator();

	// The loop stops at the first package that yields an object. With packages "A" then "B",
	// "Login" is tried as "A.Login" and then "B.Login", so list order decides which class wins.
	while (oObject == null && itr.MoveNext())
    {
		sPackage = (string) itr.Current;
		try
		{
            oObject = createInstance(sPackage + ".", sPage);
        }
		catch (OMException oEx)
		{
			// Only not-found is swallowed so that the next package is tried; any other error stops
			// the search.
			if (oEx.OMgetLastError() != (short) OMErrors.OM_NOEXIST)
			{
				throw oEx;
            }
		}
    }
    return oObject;
}

/******************************************************/

/******************************************************/
protected internal virtual  object getQualifiedObject(string sPage)
{
    object oObject = null;
    try
    {
        // A null package makes createInstance use sPage unchanged as the class name.
        oObject = createInstance(null, sPage);
    }
    catch (OMException oEx)
    {
        if (oEx.OMgetLastError() != (short) OMErrors.OM_NOEXIST)
        {
            throw oEx;
        }
    }
    return oObject;
}	

/******************************************************/

/******************************************************/
protected internal virtual  object getCachedObject(string sPage)
{
    object oObject = null;
    Type pClass = null;

    // With caching off, the cache is neither read here nor written in createInstance, but its old
    // entries stay until OMflushCache.
    if (PRO_bCacheable)
    {
        if ((pClass = (Type) PRO_oPageCache[sPage]) != null)
        {
            try
            {
                // Activator needs a public parameterless constructor. Any failure, including
                // denied access, becomes OM_FAILED.
                oObject = Activator.CreateInstance(pClass);
            }
            catch (System.UnauthorizedAccessException)
            {
                throw OMErrors.OMcreate(OMErrors.OM_FAILED, this, "getCachedObject");
            }
            catch (System.Exception)
            {
                throw OMErrors.OMcreate(OMErrors.OM_FAILED, this, "getCachedObject");
            }
        }
    }
    return oObject;
}

/******************************************************/

/******************************************************/
protected internal virtual  object createInstance(string sPackage, string sPage)
{
    Type pClass = null;
    object oObject = null;
    string sClass = null;
    // GetCallingAssembly gives the assembly of the method that called createInstance; it is
    // searched first.
    Assembly callingObject = Assembly.GetCallingAssembly();

    if (sPackage != null)
    {
        sClass = sPackage + sPage;
    }
    else
    {
        sClass = sPage;
    }
    // With these flags, GetType returns null instead of throwing, and the name match is
    // case-sensitive.
    pClass = callingObject.GetType(sClass, false , false);
    if (pClass == null)
    {
        // The fallback scans every loaded assembly in the order returned. The first match wins and
        // becomes the assembly used to create the instance.
        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
        for (int i = 0; i< assemblies.Length; i++)
        {
            pClass = assemblies[i].GetType(sClass, false , false);
            if (pClass != null)
            {
                callingObject = assemblies[i];
                break;
            }
        }
        if (pClass == null)
        {
            throw OMErrors.OMcreate(OMErrors.OM_NOEXIST, this, "createInstance");
        }
    }

    // The key is sPage, not the full class name. A later "Login" therefore reuses the Type from
    // whichever package matched first, and the Type stays cached even if its construction below
    // fails.
    if (PRO_bCacheable)
    {
        PRO_oPageCache[sPage] = pClass;
    }

    try
    {
        // Only ArgumentException is mapped to OM_FAILED; other exceptions, such as a missing
        // parameterless constructor, propagate unchanged.
        oObject = callingObject.CreateInstance(sClass);
    }
    catch (System.ArgumentException )
    {
        throw OMErrors.OMcreate(OMErrors.OM_FAILED, this, "getObject");
    }

    return oObject;
}
}
}
