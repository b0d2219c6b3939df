/*
 * Base for communication DTMs that moves PrepareToRelease onto a JobManager job and looks up
 * language strings in the BaseBo's DianavLoc before asking the base class.
 */
using System;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using CodeWrights.JobManager;

namespace SELBERO.DTM.Dtm
{
    [ComVisible(true)]
    public abstract class CommDTM : CWCommDTM
    {
        public CommDTM() : base()
        {
        }
        /// <summary>
        /// Returns whether the job was queued, not whether the release succeeded. The job swallows
        /// exceptions from the base call and reports false.
        /// </summary>
        protected override bool HandleIDtm_PrepareToRelease()
        {
            bool retVal = false;
            retVal = JobManager.QueueJob(new clsAsyncJob((int)0, "PrepareToReleaseJob", new delAsyncJobExecute(JobManager_PrepareToRelease))); 
            return retVal;
        }
        private bool JobManager_PrepareToRelease(clsAsyncJob Job, bool bSynchronous)
        {
            bool retVal = false;
            try
            {
                retVal = base.HandleIDtm_PrepareToRelease();
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        /// <summary>
        /// Falls back to the base lookup when there is no module, when the module is not a BaseBo,
        /// or when DianavLoc returns "".
        /// </summary>
        public override string GetLangStringFromLangId(int langId)
        {
            string retVal = "";
            if (BOModule != null)
            {
                SELBERO.DTM.BusinessObject.BaseBo bo = BOModule as SELBERO.DTM.BusinessObject.BaseBo;
                if (bo != null)
                {
                	retVal = bo.DianavLoc.GetLangStringFromLangId(langId);
                }
            }
            if (retVal == "")
            {
            	retVal = base.GetLangStringFromLangId(langId);
            }
            return retVal;
        }

    }
}
