/*
 * Tracks progress as ticks against a projected total and shows the resulting percentage on an
 * optional ProgressBar. Progress is counted either directly or summed over named subtasks, which
 * are child clsProgress objects made by InitializeSubtaskProgress. Once any subtask exists,
 * Percentage ignores this object's own ticks and total. Each Increment refreshes the bar and can
 * pump UI events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace ValteRen
{
    public class clsProgress
    {
        public bool allowdoevents = false;
        public clsProgress parent = null;
        /// <summary>
        /// With this default, for example, 1000000 ticks still yield 0%.
        /// </summary>
        public int projectedtotal = 1000000000;
        public int ticks = 0;
        private Hashtable subtaskprogresses = null;
        public ProgressBar progressbar = null;

        /// <summary>
        /// Reusing a task name replaces its child, resetting its counts to the values passed.
        /// </summary>
        public void InitializeSubtaskProgress(string task, int projectedtotal, int ticks)
        {
            if (subtaskprogresses == null)
                subtaskprogresses = new Hashtable();
            if (subtaskprogresses.ContainsKey(task))
                subtaskprogresses.Remove(task);
            clsProgress p = null;
            p = new clsProgress();
            p.parent = this;
            p.projectedtotal = projectedtotal;
            p.ticks = ticks;
            subtaskprogresses.Add(task, p);
        }

        public void Increment()
        {
            ticks++;
            UpdateProgressBar();
        }
        
        public void Increment(string subtask)
        {
            if (String.IsNullOrEmpty(subtask))
            {
                Increment();
            }
            else
            {
                // Ticks for an unknown subtask are dropped without error.
                if (subtaskprogresses == null || !subtaskprogresses.ContainsKey(subtask))
                    return;
                clsProgress p = (clsProgress)subtaskprogresses[subtask];
                p.ticks++;
                // This refreshes this object's bar, whose percentage comes from its subtasks.
                UpdateProgressBar();
            }
        }
        
        /// <summary>
        /// Integer division truncates, so 3 ticks over 8 gives 300/8 = 37. Subtask totals are
        /// pooled, so 50/100 and 0/100 give 25. A zero total returns 0 rather than dividing.
        /// </summary>
        public int Percentage()
        {
            if (subtaskprogresses != null)
            {
                int proj_tot = 0;
                int ticks = 0;
                foreach(DictionaryEntry sp in subtaskprogresses)
                {
                    proj_tot += ((clsProgress)sp.Value).projectedtotal;
                    ticks += ((clsProgress)sp.Value).ticks;
                }
                if (proj_tot == 0)
                    return 0;
                return ((ticks * 100) / proj_tot);
            }
            else
            {
                if (projectedtotal == 0)
                    return 0;
                return ((ticks * 100) / projectedtotal);
            }
        }

        public void UpdateProgressBar()
        {
            if (progressbar == null)
                return;
            // Scales the percentage to the bar's Maximum, so 37% of 200 gives 74, and passes that
            // with Maximum to clsGlobal.Min.
            progressbar.Value = clsGlobal.Min((Percentage() * progressbar.Maximum) / 100, progressbar.Maximum);
            if (allowdoevents == true)
                clsGlobal.DoEvents();
        }
    }
}
