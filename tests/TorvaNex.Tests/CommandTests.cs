/*
 * The tests type commands, point answers and keywords into the host through Session.Run, sometimes
 * with a setup delegate, and check the text the session prints. CustomArea is followed through a
 * running total of areas, SELECT fills the pick-first set that ClearPickFirst reads, and the LISP
 * calls are checked by the results the host echoes.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using TorvaNex.AuxPlgs;
using Xunit;

namespace TorvaNex.Tests
{
    /// <summary>The drawing commands and LISP functions, typed into the host on the sample drawing.</summary>
    public class CommandTests
    {
        /// <summary>
        /// Escape makes characters such as "." or "(" in the part match only themselves, and
        /// Matches counts occurrences that do not overlap.
        /// </summary>
        private static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void CustomAreaKeepsARunningTotal()
        {
            // An empty line ends each point list. The expected totals trace as follows: triangle
            // 0,0 4,0 4,3 gives 6, object 1A brings it to 56 (so 1A counts 50), triangle 0,0 2,0
            // 2,2 adds 2 for 58, and triangle 0,0 1,0 1,1 subtracts 0.5 for 57.5. The open
            // polyline 1B leaves 57.5 printed again.
            string output = Session.Run("CustomArea\n0,0\n4,0\n4,3\n\nObject\n1A\nadd\n0,0\n2,0\n2,2\n\nSubtract\n0,0\n1,0\n1,1\n\nObject\n1B\n*Cancel*\nCustomArea\n*Cancel*\n");
            string[] totals = Regex.Matches(output, @"Current total area: ([\d.]+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "6", "56", "58", "57.5", "57.5" }, totals);
            Assert.Contains("The selected polyline is not closed.", output);
            // *Cancel* ended the first command, so the second CustomArea was run, not read as a point.
            Assert.DoesNotContain("Invalid point", output);
            Assert.Equal(7, Count(output, "Specify first corner point"));
        }

        [Fact]
        public void ClearPickFirstReportsAndEmptiesTheSelection()
        {
            // The first ClearPickFirst is expected to report the two selected entities and empty
            // the set, so the second run finds nothing to report.
            string output = Session.Run("SELECT 1A 1B\nClearPickFirst\nClearPickFirst\n");
            Assert.Equal(1, Count(output, "Pick first has 2 entities"));
        }

        [Fact]
        public void SelectObjectsOrChooseGivesASelectionAKeywordOrNil()
        {
            string call = "(SelectObjectsOrChoose \"Pick objects \" \"Line/Arc\" \": \")\n";
            // There are four calls: the first is answered with handles 1A and 1C, the second with
            // the keyword "line", the third has no arguments and the fourth has only two of the
            // three arguments.
            string output = Session.Run(call + "1A 1C\n" + call + "line\n(SelectObjectsOrChoose)\n(SelectObjectsOrChoose \"Pick\" \"Line\")\n");
            // The prompt is expected to be the message, the keywords in brackets and the suffix,
            // e.g. "Pick objects [Line/Arc]: ".
            Assert.Contains("Pick objects [Line/Arc]: \n<Selection set:", output);
            // The typed "line" is expected to come back spelled as in the keyword list, "Line".
            Assert.Contains("Pick objects [Line/Arc]: \n\"Line\"", output);
            Assert.Contains("Error: No arguments provided.\nnil", output);
            Assert.Contains("Error: Not enough arguments provided.\nnil", output);
        }

        [Fact]
        public void DynamicFieldsAreStoredAndRetrieved()
        {
            // Field names and values alternate until "done" ends the input.
            string output = Session.Run("InsertDataWithDynamicFields\nColor\nRed\nWidth\n12\ndone\nRetrieveDataWithDynamicFields\n");
            Assert.Contains("Data with dynamic fields inserted successfully.", output);
            Assert.Contains("ID: 1\n  Color: Red\n  Width: 12", output);
        }

        /// <summary>
        /// This writes two resource names under product 171's registry key, and it is passed as the
        /// setup of only the first session.
        /// </summary>
        private static void StoreResourcesOf171() =>
            RegistryUtil.SetReg("Software\\Seldavia\\TorvaNex\\171", "resources", new[] { "plan171.jpg", "elev171.jpg" });

        [Fact]
        public void TestCodePrintsTheResourcesOfProduct171()
        {
            string output = Session.Run("(TestCode)\n", StoreResourcesOf171);
            Assert.Contains("Resource: plan171.jpg\nResource: elev171.jpg", output);
            // The second session runs without the setup, so the same call is expected to find no
            // resources.
            Assert.Contains("No resources found for the given product ID.", Session.Run("(TestCode)\n"));
        }
    }
}
