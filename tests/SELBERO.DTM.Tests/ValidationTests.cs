using System.Collections.Generic;
using CWBaseDefinitions;
using Xunit;

namespace SELBERO.DTM.Tests
{
    public class ValidationTests
    {
        private const string CRanges = "<RANGES><RANGE Variable=\"VarPort\"><RANGEENTRY Min=\"1\" Max=\"1000\"/></RANGE></RANGES>";

        [Fact]
        public void RangeFileAcceptsInsideAndCorrectsOutside()
        {
            TestDtm dtm = TestDtm.Create(CRanges);
            List<string> requests = new List<string>();
            dtm.Bo.GetObject(DATASET.DATASET_OFFLINE, (int)Var.Request).AddDelegate(obj => requests.Add(obj.String));

            dtm.Bo.WriteGUIValue(DATASET.DATASET_OFFLINE, (int)Var.Request, "CHECK:VarPort=80");
            Assert.Equal("VarPort:+", dtm.Bo.GetObject(DATASET.DATASET_OFFLINE, (int)Var.Result).String);

            dtm.Bo.WriteGUIValue(DATASET.DATASET_OFFLINE, (int)Var.Request, "CHECK:VarPort=2000");
            Assert.Equal("VarPort:-", dtm.Bo.GetObject(DATASET.DATASET_OFFLINE, (int)Var.Result).String);
            Assert.Contains("UPDATE:VarPort=1000", requests);
        }
    }
}
