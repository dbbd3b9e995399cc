/*
 * Lists, as English text, the pages of object-factory encyclopaedias grouped by page category.
 * With an ENC_NAME field, only that encyclopaedia is dumped; otherwise each one from the verse is
 * dumped in turn. dumpSpecifiedEncInfo writes the name and subscriber count, then gathers page
 * names into CategoryEntry buckets. It prints each bucket's names in sorted order. Categories
 * appear in the order they are first met, not sorted.
 */
using System;
using System.Collections;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{

    // Small class used to sort the page directory by category
    internal class CategoryEntry
    {
        /// <summary>
        /// Filled in this file with a SortedList whose keys are page names and whose values are
        /// null, so iterating its Keys yields the names in order.
        /// </summary>
        public IDictionary PUB_oPages;
        public string PUB_sCategory;

        internal CategoryEntry(IDictionary oPages, string sCategory)
        {
            PUB_oPages = oPages;
            PUB_sCategory = sCategory;
        }
    }

    internal class help : OMPage
    {
        public help()
            : base() { }


        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder(8192);

            OMNM oNM = new OMNM();
            String sCmd = "";
            OMEnc oEnc = null;
            IEnumerator oEnum = null;
            bool oneEnc = false;

            if (0 != sLang.CompareTo("english"))
            {
                return;
            }

            // If they specify parameters get them
            if (0 < oReadNM.OMgetFieldCount(OM_FIELD_ID.ENC_NAME))
            {
                // The ENC_NAME field picks a single encyclopaedia; a name the verse cannot find
                // raises an error, and nothing is written.
                sCmd = OMPage.getParam(oReadNM, OM_FIELD_ID.ENC_NAME);
                oEnc = oVerse.OMgetEnc(sCmd);

                if (null == oEnc)
                {
                    throw (OMErrors.OMcreate(7, this, "help"));
                }

                oneEnc = true;
            }

            if (oneEnc)
            {
                dumpSpecifiedEncInfo(oEnc, oData);
            }
            else
            {
                // Without a name, every encyclopaedia is visited and each dump is followed by a
                // blank line; ones not of type OBJFACTORY print nothing but still add that blank
                // line.
                oEnum = oVerse.OMgetEncList().GetEnumerator();

                while (oEnum.MoveNext())
                {
                    oEnc = (OMEnc)oEnum.Current;
                    dumpSpecifiedEncInfo(oEnc, oData);
                    oData.Append("\n");
                }
            }
            OMPage.appendText(oWriteMsg, oNM, oData.ToString());
        }

        //---------------------------------------------------
        // dumpSpecifiedEncInfo

        protected internal virtual void dumpSpecifiedEncInfo(OMEnc oEnc, StringBuilder oData)
        {
            // Define a list to hold one or more "Page Categories"
            IList aPageCatsList = new ArrayList();

            // Encyclopaedias of any other type are skipped entirely, so their name and subscriber
            // count never appear.
            if (OMEnc.OBJFACTORY != oEnc.OMgetType())
            {
                return;
            }

            oData.Append(" Encyclopaedia Name : " + oEnc.OMgetName() + "\n");
            oData.Append("        Subscribers : " + oEnc.OMgetRefCount() + "\n");
            oData.Append("\n");

            IEnumerator oPageEnum;

            if ((oPageEnum = oEnc.OMgetPageList().GetEnumerator()) != null)
            {
                // Loop through all our pages, sorting by category as we go
                string sCurPageName, sCurPageCat;
                bool matchCat;
                IDictionary pageList;
                int i;
                CategoryEntry oPageCatEntry;

                while (oPageEnum.MoveNext())
                {
                    sCurPageName = (string)oPageEnum.Current;
                    // Each page name is looked up again in the encyclopaedia and cast to OMPage to
                    // read its category.
                    sCurPageCat = ((OMPage)oEnc.OMgetObject(sCurPageName)).OMgetCategory();

                    // Search for an existing entry in the list
                    matchCat = false;
                    pageList = null;

                    // This is a linear search over the buckets by exact category text. Pages p1 in
                    // category X, p2 in Y and p3 in X make two buckets: X holding p1 and p3, and Y
                    // holding p2.
                    for (i = 0; i < aPageCatsList.Count; i++)
                    {
                        oPageCatEntry = (CategoryEntry)aPageCatsList[i];

                        if (0 == oPageCatEntry.PUB_sCategory.CompareTo(sCurPageCat))
                        {
                            pageList = oPageCatEntry.PUB_oPages;
                            matchCat = true;
                            break;
                        }
                    }
                    // No existing entry found for this category. Add one.
                    if (!matchCat)
                    {
                        // SortedList keeps its keys ordered and rejects a duplicate key with an
                        // exception, so each page name may enter a bucket only once.
                        pageList = new SortedList();
                        aPageCatsList.Add(new CategoryEntry(pageList, sCurPageCat));
                    }

                    // Finally add the page name to the sorted list
                    pageList.Add(sCurPageName, null);
                }

                // Once we are through looping through all the pages,
                // walk each list and add it to the oData object

                int numEntries = aPageCatsList.Count;
                // Buckets print in the order their category was first seen; only the page names
                // inside each bucket are sorted.
                for (int j = 0; j < numEntries; j++)
                {
                    oPageCatEntry = (CategoryEntry)aPageCatsList[j];
                    oData.Append("Page category : " + oPageCatEntry.PUB_sCategory);
                    oData.Append("\n\n");
                    pageList = oPageCatEntry.PUB_oPages;
                    IEnumerator oPageEnumer = pageList.Keys.GetEnumerator();

                    while (oPageEnumer.MoveNext())
                    {
                        sCurPageName = (string)oPageEnumer.Current;
                        oData.Append("              " + sCurPageName + "\n");
                    } // While
                    oData.Append("\n");
                }

            } // if
        }
    } 
} 
