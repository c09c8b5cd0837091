/*
 * Checks DianavLoc over a language directory: the languages it supports, labels and enumeration
 * items by language id or language string, the fallback first to English and then to the caller's
 * default, and what it gives for a directory that doesn't exist.
 */
using System;
using System.IO;
using System.Linq;
using SELBERO.Language;
using Xunit;

namespace PFVim3Dtm.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// Language data is copied to data/lang under the test output directory.
        /// </summary>
        static readonly string LangPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "lang");

        [Fact]
        public void ReadsLanguagesLabelsAndEnumItems()
        {
            var loc = new DianavLoc(LangPath);
            Assert.Equal(new[] { 1033, 1031 }, loc.GetSupportedLanguages());
            Assert.Equal("de", loc.GetLangStringFromLangId(1031));
            Assert.Equal("Modus", loc.GetLabel("VarMode", 1031));
            var items = loc.GetEnumItems("VarMode", 1031);
            Assert.Equal(new[] { 0, 1 }, items.Select(i => i.Id));
            Assert.Equal(new[] { "Aus", "Fenster" }, items.Select(i => i.Text));
        }

        [Fact]
        public void FallsBackToEnglishThenToTheDefault()
        {
            var loc = new DianavLoc(LangPath);
            // German has no label for VarUnit, so the English one is returned.
            Assert.Equal("Unit", loc.GetLabel("VarUnit", 1031));
            Assert.Equal("Mode", loc.GetLabel("VarMode", 1036));
            Assert.Equal("Off", loc.GetEnumItems("VarMode", "fr").First().Text);
            // No language has the label, so the default argument is returned.
            Assert.Equal("none", loc.GetLabel("VarMissing", 1033, "none"));
        }

        [Fact]
        public void MissingFileGivesEnglishAndDefaults()
        {
            var loc = new DianavLoc(Path.Combine(LangPath, "absent"));
            // Without a file, only English is reported and every lookup falls back to the
            // defaults.
            Assert.Equal(new[] { 1033 }, loc.GetSupportedLanguages());
            Assert.Equal("x", loc.GetLabel("VarMode", 1033, "x"));
            Assert.Empty(loc.GetEnumItems("VarMode", 1033));
        }
    }
}
