/*
 * Keeps 64 per-tab access flags and maps them by position onto clsGlobal.NavTabs values. The
 * parameterless constructor grants every tab, and the string constructor reads one character per
 * tab. getTabsPermissions returns the flags as a Hashtable keyed by tab, and populatePassword and
 * removePermissionFromIndex change flags by index after construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ValteRen
{
    public class clsUserTabsDecoder
    {

        private List<bool> License = new List<bool>();


        public clsUserTabsDecoder()
        {
            populateLicense();
        }

        public clsUserTabsDecoder(string licenseSentIn)
        {
            populateLicense(licenseSentIn);
        }


        public void populateLicense()
        {
            for (int i = 0; i < 64; ++i)
            {
                License.Add(true);
            }
        }

        /// <summary>
        /// Input that is not exactly 64 characters throws. A '0' denies a tab and any other
        /// character grants it, so "10" at the start grants tab 0 and denies tab 1. Each call
        /// appends 64 more flags rather than replacing the existing ones.
        /// </summary>
        public void populateLicense(string licenseSentIn)
        {
            if (licenseSentIn.Length != 64)
            {
                throw new Exception();
            }
            for (int i = 0; i < 64; ++i)
            {
                bool access = false;
                if (licenseSentIn[i] == '0')
                {
                    access = false;
                }
                else
                {
                    access = true;
                }
                License.Add(access);

            }
        }

        public Hashtable getTabsPermissions()
        {
            Hashtable h = new Hashtable();

            for (int i = 0; i < 64; ++i)
            {
                // Enum.ToObject accepts any integer, so indexes without a named NavTabs member
                // still become keys.
                clsGlobal.NavTabs tabID = (clsGlobal.NavTabs)Enum.ToObject(typeof(clsGlobal.NavTabs), i);
                h.Add(tabID, License[i]);

            }

            return h;
        }

        public void populatePassword(List<int> tabsToGiveAccess)
        {


            // Each listed index is set to granted, and repeated indexes have no further effect. An
            // index outside the list throws ArgumentOutOfRangeException.
            foreach (int tabsToGiveAccessIofC in tabsToGiveAccess)
            {
                License[tabsToGiveAccessIofC] = true;
            }
        }

        public void removePermissionFromIndex(int index)
        {

            License[index] = false;

        }


    }
}
