/*
 * Tests the language setter's form against a throw-away Framework.exe.config. Each test writes its
 * own config into a fresh folder and points the form's static configFile field at it. It then runs
 * the load handler, clicks a language button and calls SaveNewLanguage. Last, it reads back the
 * Culture entry of appSettings with XPath.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LanguageSetter;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part023Tests
    {
        /// <summary>
        /// Includes Static so the same flags reach both the static configFile field and the form's
        /// private instance members.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static string Config(string appSettings)
        {
            // A GUID-named folder per call keeps the tests from sharing a file.
            string dir = Path.Combine(Path.GetTempPath(), "Part023Tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "Framework.exe.config");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <appSettings>" + appSettings +
                "</appSettings>\n</configuration>\n");
            return file;
        }

        static object Call(object target, string method, params object[] args)
        {
            return typeof(Form1).GetMethod(method, Any).Invoke(target, args);
        }

        static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, Any).GetValue(form);
        }

        /// <summary>
        /// Returns null when appSettings has no Culture entry, otherwise that entry's value
        /// attribute.
        /// </summary>
        static string Culture(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            XmlNode node = doc.SelectSingleNode("/configuration/appSettings/add[@key='Culture']");
            return node == null ? null : node.Attributes["value"].Value;
        }

        [Fact]
        public void ShowsTheConfiguredLanguageAndOkWritesTheChosenOne()
        {
            string file = Config("<add key=\"Application\" value=\"LASEZ\" /><add key=\"Culture\" value=\"fr\" />");
            // configFile is static, so it must point at this test's file before the load handler
            // reads it.
            typeof(Form1).GetField("configFile", Any).SetValue(null, file);
            using (var form = new Form1())
            {
                Call(form, "Form1_Load", form, EventArgs.Empty);
                Assert.True(Field<RadioButton>(form, "french").Checked);

                Field<RadioButton>(form, "german").PerformClick();
                Call(form, "SaveNewLanguage", file);
            }
            Assert.Equal("de", Culture(file));
        }

        [Fact]
        public void WithoutACultureEntryOkAddsOneAndLoadShowsEnglish()
        {
            // Without a Culture entry the form shows English, and saving must add the entry, here
            // with "ja".
            string file = Config("<add key=\"Application\" value=\"LASEZ\" />");
            typeof(Form1).GetField("configFile", Any).SetValue(null, file);
            using (var form = new Form1())
            {
                Call(form, "Form1_Load", form, EventArgs.Empty);
                Assert.True(Field<RadioButton>(form, "english").Checked);

                Field<RadioButton>(form, "japanese").PerformClick();
                Call(form, "SaveNewLanguage", file);
            }
            Assert.Equal("ja", Culture(file));
        }
    }
}
