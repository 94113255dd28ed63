/*
 * Combines the progress of several ProgressElement instances into one percentage and reports it to
 * an optional callback. Adding an element makes Progress its updater, so an element's Update
 * computes its own percentage and calls OnElementProgressUpdate, which recomputes the average of
 * all elements and forwards it only when it has risen. The outer callback's boolean result travels
 * back as the return value of Update. At least one element must be added before TotalProgress is
 * read, because it divides by the element count.
 */
using System;
using System.Collections.Generic;
using FenleZa;

namespace FenleZa
{
    public class Progress
    {
        #region Types
        /// <summary>
        /// Receives a percentage; its boolean result is handed back to whoever triggered the
        /// update.
        /// </summary>
        public delegate Boolean ProgressCallback(int progress);
        #endregion

        #region Fields
        protected string m_Name = "";
        /// <summary>
        /// Every element in this list has this object's handler as its updater.
        /// </summary>
        protected List<ProgressElement> m_ProgressElementList = new List<ProgressElement>();
        /// <summary>
        /// Highest total reported so far; starting at 0 means a total of 0 is never forwarded.
        /// </summary>
        protected int m_OldTotalProgress = 0;
        private ProgressCallback m_ProgressCallback = null;
        #endregion
        
        #region Constructor
        public Progress(ProgressCallback progressCallback)
        {
            m_ProgressCallback = progressCallback;
        }

        public Progress(string name, ProgressCallback progressCallback)
        {
            m_Name = name;
            m_ProgressCallback = progressCallback;

        }

        #endregion

        #region Methods
        public void AddProgressElement(ProgressElement element)
        {
            // Replaces any updater the element already had, including one given through its
            // three-argument constructor.
            element.SetProgressUpdater(new ProgressCallback(OnElementProgressUpdate));
            m_ProgressElementList.Add(element);
        }

        #endregion

        #region Properties
        public int TotalProgress
        {
            get 
            {
                int totalProgress = 0;
                foreach (ProgressElement element in m_ProgressElementList)
                {
                    totalProgress += element.CurrentProgress;
                }
                // Integer average of the element percentages, e.g. elements at 34 and 100 give 134
                // / 2 = 67; with an empty list this throws DivideByZeroException.
                return totalProgress / m_ProgressElementList.Count; 
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// The progress argument is ignored; the total is recomputed from all elements so the
        /// reported value always covers the whole set.
        /// </summary>
        protected bool OnElementProgressUpdate(int progress)
        {
            int newTotalProgress = TotalProgress;
            Boolean result = true;

            // Only a strictly higher total is forwarded; equal or lower totals return true without
            // calling back.
            if (newTotalProgress > m_OldTotalProgress)
            {
                if (m_ProgressCallback != null)
                {
                    result = m_ProgressCallback(newTotalProgress);
                }
                // Recorded even when the callback returns false, so the same total is not reported
                // twice.
                m_OldTotalProgress = newTotalProgress;
            }
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Tracks one value moving between a start and an end value and converts it to a 0–100
    /// percentage.
    /// </summary>
    public class ProgressElement
    {
        #region Fields
        protected string m_Name = "";
        protected int m_StartValue;
        protected int m_EndValue;
        protected int m_CurrentValue;
        /// <summary>
        /// The value from the previous Update, compared against to decide whether to notify.
        /// </summary>
        protected int m_OldCurrentValue;
        protected Progress.ProgressCallback m_ProgressUpdater = null;
        #endregion

        #region Constructor
        public ProgressElement(int startValue, int endValue)
        {
            m_StartValue = startValue;
            m_EndValue = endValue;
            m_CurrentValue = m_StartValue;
            m_OldCurrentValue = m_StartValue;
        }

        public ProgressElement(string name, int startValue, int endValue)
        {
            m_Name = name;
            m_StartValue = startValue;
            m_EndValue = endValue;
            m_CurrentValue = m_StartValue;
            m_OldCurrentValue = m_StartValue;
        }

        /// <summary>
        /// Parameterized contructor.
        /// </summary>
        /// <param name="startValue">Begin.</param>
        /// <param name="endValue">The end.</param>
        /// <param name="progressUpdater">The progress updater.</param>
        public ProgressElement(int startValue, int endValue, Progress.ProgressCallback progressUpdater)
        {
            m_StartValue = startValue;
            m_EndValue = endValue;
            m_CurrentValue = m_StartValue;
            m_OldCurrentValue = m_StartValue;
            m_ProgressUpdater = progressUpdater;
        }
        #endregion

        #region Methods
        public void SetProgressUpdater(Progress.ProgressCallback progressUpdater)
        {
            m_ProgressUpdater = progressUpdater;
        }

        /// <summary>
        /// Stores the new value and notifies the updater only if it is higher than the previous
        /// one; returns true when no notification happens.
        /// </summary>
        public bool Update(int newCurrentValue)
        {
            m_CurrentValue = newCurrentValue;
            int currentProgressPercentage = CurrentProgress;
            bool result = true;

            if (newCurrentValue > m_OldCurrentValue)
            {
                if (m_ProgressUpdater != null)
                {
                    result = m_ProgressUpdater(currentProgressPercentage);
                }
            }


            // Updated on every call, so after a drop from 5 to 3 a later 4 counts as a rise and
            // notifies again.
            m_OldCurrentValue = m_CurrentValue;
            return result;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current progress as a percentage of a whole job.
        /// </summary>
        /// <value>The current progress.</value>
        public int CurrentProgress
        {
            get
            {
                
                // May be negative when end is below start; e.g. start 10, end 0, current 5 gives
                // (5-10)*100/(-10) = 50.
                int difference = (m_EndValue - m_StartValue);
                if (difference == 0)
                {
                    //zero percent on zero actions 
                    //we can safely say that job is 100% done
                    return 100;
                }
                else
                {
                    // The percentage of the position within the range.
                    // Example: current 1 past the start with a range of 3 gives ceil(33.3) = 34.
                    int currentProgress = (int)Math.Ceiling(
                        (((m_CurrentValue - m_StartValue) * 100d) / difference));

                    // Clamps values outside the range, e.g. start 0, end 10, current 12 gives 120,
                    // returned as 100, and a current below start gives 0.
                    if (currentProgress < 0)
                    {
                        currentProgress = 0;
                    }
                    else if (currentProgress > 100)
                    {
                        currentProgress = 100;
                    }
                    return currentProgress;
                }
            }
        }


        #endregion
    }


}
