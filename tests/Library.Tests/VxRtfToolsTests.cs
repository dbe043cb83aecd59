/*
 * Converts one RTF sample to text and to HTML, and checks that broken RTF comes back with an error
 * prefix naming the conversion.
 */
using System;
using Xunit;

namespace Library.Tests
{
    public class VxRtfToolsTests
    {
        private const string Rtf = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss Arial;}}{\colortbl;\red255\green0\blue0;}" +
                                   @"\f0\fs20 Caf\'e9 \b bold\b0\par {\v hidden}\cb1 Line\u8364?2}";

        [Fact]
        public void RtfBecomesPlainText()
        {
            string text = new VxRtfTools.VxRtfTools().RTFtoText(Rtf);
            Assert.Equal("Café bold" + Environment.NewLine + "Line€2", text);
        }

        [Fact]
        public void RtfBecomesHtmlWithoutTheDefaultFontAndBackgroundStyles()
        {
            string html = new VxRtfTools.VxRtfTools().RTFtoHTML(Rtf);
            // Each span keeps an empty attribute gap where the default styles are left out; é is
            // written as &#233;, while € stays a plain character.
            Assert.Equal("<p><span  >Caf&#233; </span><span  ><b>bold</b></span></p><p><span  >Line€2</span></p>", html);
        }

        [Fact]
        public void BrokenRtfIsReturnedMarkedAndEncoded()
        {
            var tools = new VxRtfTools.VxRtfTools();
            // Only the HTML result encodes the input after the prefix; the text result keeps it as
            // it was given.
            Assert.Equal("(Error converting RTFtoHTML) {\\rtf1 &lt;b&gt;", tools.RTFtoHTML("{\\rtf1 <b>"));
            Assert.Equal("(Error converting RTFtoText) {\\rtf1 <b>", tools.RTFtoText("{\\rtf1 <b>"));
        }
    }
}
