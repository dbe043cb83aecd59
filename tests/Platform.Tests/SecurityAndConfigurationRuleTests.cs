/*
 * Checks the USM password policy rules against a one-row policy table built in memory, and checks
 * the order of the Pronto server's configuration sections. Policy sets the four policy columns
 * these tests vary. Each failing case is built so that only one rule fails, and its error key is
 * checked.
 */
using System.Data;
using DrameVio;
using Torrira.USM.Business;
using Xunit;

namespace Platform.Tests
{
    public class SecurityAndConfigurationRuleTests
    {
        /// <summary>
        /// Rows.Add matches values to columns by position, so the values must follow the order in
        /// which the columns are added.
        /// </summary>
        private static DataSet Policy(bool enabled, int minLength, bool digitsAndLetters, bool upperAndLower)
        {
            var table = new DataTable();
            table.Columns.Add("PolicyEnabled", typeof(bool));
            table.Columns.Add("MinPasswordLength", typeof(int));
            table.Columns.Add("PwdDigitsAndLetters", typeof(bool));
            table.Columns.Add("UpperAndLowerCase", typeof(bool));
            table.Rows.Add(enabled, minLength, digitsAndLetters, upperAndLower);
            var ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        [Fact]
        public void UsmPasswordPolicyChecksLengthThenDigitsThenCase()
        {
            string error;
            // Abcdefg1 is 8 characters and holds letters, a digit and both cases, so it passes
            // every enabled rule.
            Assert.True(USMContext.CheckPasswordAgainstPolicy(Policy(true, 8, true, true), 1, "Abcdefg1", out error));
            Assert.False(USMContext.CheckPasswordAgainstPolicy(Policy(true, 8, true, true), 1, "Abc1", out error));
            Assert.Equal("##USM_ErrPwdMinLength##", error);
            // A minimum length of 0 lets the length rule pass, so the digits-and-letters rule
            // fails because abcdefgh has no digit.
            Assert.False(USMContext.CheckPasswordAgainstPolicy(Policy(true, 0, true, false), 1, "abcdefgh", out error));
            Assert.Equal("##USM_ErrPwdDigitsAndLetters##", error);
            // abc123 has both digits and letters but no upper case, so only the case rule fails.
            Assert.False(USMContext.CheckPasswordAgainstPolicy(Policy(true, 0, false, true), 1, "abc123", out error));
            Assert.Equal("##USM_ErrPwdUpperAndLower##", error);
            // With PolicyEnabled false, even a one-character password passes despite the
            // 20-character minimum.
            Assert.True(USMContext.CheckPasswordAgainstPolicy(Policy(false, 20, true, true), 1, "x", out error));
        }

        [Fact]
        public void UsmPasswordPolicyOfAnUnknownContextFails()
        {
            string error;
            var empty = Policy(true, 8, true, true);
            // With no row left in the policy table, context 9 is reported as an unknown context.
            empty.Tables[0].Rows.Clear();
            Assert.False(USMContext.CheckPasswordAgainstPolicy(empty, 9, "Abcdefg1", out error));
            Assert.Equal("##USM_UnknownContext##", error);
        }

        [Fact]
        public void ProntoServerSectionsStandAtTheirEnumPositions()
        {
            // The server configuration control reads a tree node's index as the section's enum value.
            var sections = RegProntoServer.IniFilesStructure;
            Assert.Equal("System", sections[(int)TorriraConfigDef.REGISTRY_PRONTO_ENUM.REGISTRY_PRONTO_SYSTEM]._section);
            Assert.Equal("TelephonyProvider", sections[(int)TorriraConfigDef.REGISTRY_PRONTO_ENUM.REGISTRY_PRONTO_TELPROVIDER]._section);
            Assert.Equal("Lines", sections[(int)TorriraConfigDef.REGISTRY_PRONTO_ENUM.REGISTRY_PRONTO_LINES]._section);
        }
    }
}
