/*
 * Tests the respondent XML reader and two structures it feeds. Read writes the XML to a temporary
 * file, collects each respondent through OnRespondentRead as the reader raises it, then deletes
 * the file. The tests then check call history, a broken file, the id set and matrix cell packing.
 */
using System.Collections.Generic;
using System.IO;
using Torrira.Business.Questionnaire;
using Torrira.DTS.Adaptor;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader.Extensions;
using Xunit;

namespace DTS.Tests
{
    public class RespondentXmlTests
    {
        private static List<DTSXMLRespondent> Read(string _xml, DTSTaskObserver _observer, out DTSXMLReader _reader)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, _xml);
            var respondents = new List<DTSXMLRespondent>();
            _reader = new DTSXMLReader(file);
            // The handler must be attached before Read, since respondents reach the caller only
            // through this event.
            _reader.OnRespondentRead += respondents.Add;
            _reader.Read(_observer);
            File.Delete(file);
            return respondents;
        }

        [Fact]
        public void CallsGiveNumberedAttributesAndTheirOwnResponses()
        {
            const string xml = "<Project><Respondent resRespondent=\"12\" ResPhone=\"5551234\">"
                + "<Response rpsquestion=\"Q1\" rpsmatrix=\"1\" rpsmention=\"1\" rpscontent=\"3\"/>"
                + "<Historic hiscallnumber=\"1\" hiscalldate=\"2024-01-05 10:30:00\" hiscallduration=\"90\" hisresult=\"01\" hisphone=\"\"/>"
                + "<Historic hiscallnumber=\"2\" hiscalldate=\"2024-01-06 11:00:00\" hiscallduration=\"150\" hisresult=\"02\" hisphone=\"5559999\">"
                + "<Response rpsquestion=\"Q1\" rpsmatrix=\"1\" rpsmention=\"1\" rpscontent=\"4\"/></Historic>"
                + "</Respondent><Respondent resRespondent=\"13\"/></Project>";
            var observer = new DTSTaskObserver("read", 1, 1);

            var respondents = Read(xml, observer, out var reader);

            Assert.Equal(DTSXMLReader.DTSXMLReaderStatus.Finished, reader.Status);
            Assert.Equal(2, respondents.Count);
            Assert.Equal(2, observer.CaseCount);
            DTSXMLRespondent first = respondents[0];
            Assert.Equal(2, first.CallCount);
            // Two Historic elements give two calls. Call 1 lasts 90 seconds and is expected as 2
            // minutes, and call 2 starts at 11:00 from its hiscalldate.
            Assert.Equal("2", first.GetValueForCall(new DTSExportVariableCallDurationInMinutes(), 1));
            Assert.Equal("11:00", first.GetValueForCall(new DTSExportVariableLastCallStartTime(), 2));
            // Call 1 has an empty hisphone, so the respondent's ResPhone is expected instead,
            // while call 2 keeps its own number.
            Assert.Equal("5551234", first.GetValueForCall(new DTSExportVariablePhoneNo(), 1));
            Assert.Equal("5559999", first.GetValueForCall(new DTSExportVariablePhoneNo(), 2));
            // Call 2 reads the Response nested in its Historic (4), and call 1 reads the
            // respondent-level one (3). Index 1 matches rpsmatrix and rpsmention 1.
            Assert.Equal("4", first.GetQuestionResponse("Q1", 2).Matrixs[1].Mentions[1].RpsContent);
            Assert.Equal("3", first.GetQuestionResponse("Q1", 1).Matrixs[1].Mentions[1].RpsContent);
            Assert.True(first.TryGetId(out int id) && id == 12);
        }

        [Fact]
        public void BrokenFileEndsInErrorWithoutThrowing()
        {
            // A null observer is passed here. The truncated XML must still leave Read returning,
            // with status Error and the exception kept.
            var respondents = Read("<Project><Respondent resRespondent=\"1\"><Response", null, out var reader);

            Assert.Equal(DTSXMLReader.DTSXMLReaderStatus.Error, reader.Status);
            Assert.NotNull(reader.LastException);
        }

        [Fact]
        public void RespondentSetKeepsDistinctIdsOnly()
        {
            var set = new DTSRespondentSet();
            var one = new DTSXMLRespondent();
            one.Attributes["resRespondent"] = new DTSXMLAttribute("resRespondent", "5");
            var noId = new DTSXMLRespondent();

            Assert.True(set.Add(one));
            // Adding the same id again returns false, and so does adding a respondent with no
            // resRespondent.
            Assert.False(set.Add(one));
            Assert.False(set.Add(noId));
            Assert.Equal(new[] { 5 }, set.GetIds());
        }

        [Fact]
        public void MatrixCellsArePackedFourDigitsPerLevelInRowOrder()
        {
            // Two levels of 2 and 3 give 6 cells, with the last level running fastest. Cell 1 is
            // therefore 1-2, packed as 1×10000+2 = 10002, and cell 5 is 2-3, packed as 20003, with
            // 1-based Position 6.
            var list = new MatrixList(new[] { 2, 3 });

            Assert.Equal(6, list.Count);
            Assert.Equal(10002, list[1].Value);
            Assert.Equal(20003, list[5].Value);
            Assert.Equal(6, list[5].Position);
            Assert.Equal("R2R3", list[5].ToString("R", true));
            Assert.Equal("2-3", list[5].ToString());
        }
    }
}
