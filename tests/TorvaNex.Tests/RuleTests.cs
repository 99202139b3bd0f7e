/*
 * These tests check three rules: how a stored product index is matched against library rows, when
 * a product's script counts as up to date, and that script loading needs an existing file. Each
 * test hands a private static setup method to Session.Run, which finds it again by name in a child
 * process with a fresh profile folder and registry. The setup prints tagged lines, and the test
 * asserts on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TorvaNex.AuxPlgs;
using Xunit;

namespace TorvaNex.Tests
{
    /// <summary>The registry, version and loading rules the commands rest on, run in the host's child process.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Per-product values go under a subkey named by the product id, as in Key + "\\171".
        /// </summary>
        private const string Key = "Software\\Seldavia\\TorvaNex";

        /// <summary>A library row in the list text form: five levels of [key, id, parent, position, name].</summary>
        private static string Row(int id, string name, params int[] positions) =>
            "(" + string.Join(" ", Enumerable.Range(0, 5).Select(k => $"\"k{k}\" {(k == 4 ? id : k + 1)} 0 {positions[k]} \"{(k == 4 ? name : "Level " + k)}\"")) + ")";

        private static void ValidateStoredProdIdx()
        {
            RegistryUtil.SetReg(Key, "act_library", "(" + Row(171, "Panel Door", 0, 0, 0, 0, 0) + " " + Row(172, "Barn Slider", 1, 0, 1, 0, 0) + ")");
            // The first two positions match the second row, but 3 at level 2 matches none, so the
            // test expects 1 0 0 0 0.
            RegistryUtil.SetReg(Key, "prodidx", new List<int> { 1, 0, 3, 0, 0 }, false);
            Console.WriteLine("prodidx " + string.Join(" ", MyLibrary.GetProdIdx()));
        }

        [Fact]
        public void StoredProdIdxKeepsItsLongestMatchingPrefix()
        {
            Assert.Contains("prodidx 1 0 0 0 0", Session.Run("", ValidateStoredProdIdx));
        }

        private static void CheckScriptVersions()
        {
            // USERPROFILE is the child's new home, so this folder starts empty.
            string library = Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), "AppData", "Roaming", "Seldavia", "TorvaNex", "Library");
            Directory.CreateDirectory(library);
            RegistryUtil.SetReg(Key + "\\171", "resources", new[] { "ac171.VLX" });
            // The listed resource file does not exist yet.
            Console.WriteLine("missing " + Product.IsUpToDate(171));
            File.WriteAllText(Path.Combine(library, "ac171.VLX"), "");
            Console.WriteLine("unversioned " + Product.IsUpToDate(171));
            // Stored version set only after the file exists, so the third check differs from the
            // second only by this value.
            RegistryUtil.SetReg(Key + "\\171", "ser_version", "1.9");
            // The stand-in's script reports no version, which comes before any stored one.
            Console.WriteLine("older " + Product.IsUpToDate(171));
        }

        [Fact]
        public void ProductIsUpToDateNeedsTheScriptAndNoNewerStoredVersion()
        {
            string output = Session.Run("", CheckScriptVersions);
            Assert.Contains("missing False\nunversioned True\nolder False", output);
        }

        private static void LoadScripts()
        {
            string script = Path.Combine(Environment.GetEnvironmentVariable("USERPROFILE"), "tool.VLX");
            File.WriteAllText(script, "");
            // The second path is never created.
            Console.WriteLine("load " + LispBridge.Load(script) + " " + LispBridge.Load(script + ".missing"));
        }

        [Fact]
        public void LispBridgeLoadsOnlyAnExistingScript()
        {
            Assert.Contains("load True False", Session.Run("", LoadScripts));
        }
    }
}
