/*
 * Drives the DTM through its FDT interfaces the way a frame does, without a device: information
 * and identification, parameters and tag, the function list, help files per language, the two data
 * access interfaces, saving and loading, release, and COM registration. Each test starts a fresh
 * DtmMain through Fdt.Start with a TestFrame. The TestFrame records every callback as an array of
 * strings. Tests read the DTM's answers, which are XML, through XPath on local-name(), so
 * namespace prefixes don't matter. The later tests cover fallbacks and error answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using Jigfdt.Fdt100;
using Microsoft.Win32;
using SELBERO.PF.VIM3.Dtm;
using Xunit;
using static PFVim3Dtm.Tests.Fdt;

namespace PFVim3Dtm.Tests
{
    /// <summary>The DTM driven through its FDT interfaces the way a frame does.</summary>
    public class DtmFrameTests
    {
        /// <summary>
        /// Namespace declarations that SetParameters documents need, so the DTM reads fdt:tag and
        /// the other elements in the parameter schema.
        /// </summary>
        const string Ns = "xmlns=\"x-schema:DTMParameterSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\"";
        /// <summary>
        /// The same declarations for the item list schema, which the Read and Write requests of the
        /// data access interfaces use.
        /// </summary>
        const string ItemNs = "xmlns=\"x-schema:DTMItemListSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\"";
        /// <summary>
        /// Help files sit in a DtmData folder beside the DTM assembly, so expected help paths are
        /// built from that assembly's location and not from the test directory.
        /// </summary>
        static readonly string DataPath = Path.Combine(Path.GetDirectoryName(typeof(DtmMain).Assembly.Location), "DtmData");

        /// <summary>The DTM started as a frame starts it, private dialogs off.</summary>
        static DtmMain Start(TestFrame frame, string deviceType = null, bool init = true) =>
            Fdt.Start(frame, privateDialogs: false, init: init, deviceType: deviceType);

        /// <summary>
        /// Gives the value of the first node the XPath selects, or null when nothing matches, so a
        /// missing attribute fails the assertion instead of throwing.
        /// </summary>
        static string Attr(string xml, string xpath) => Doc(xml).SelectSingleNode(xpath)?.Value;

        /// <summary>
        /// Looks up a DtmVariable by its name attribute anywhere in the parameter XML and gives its
        /// text, or null if the dataset has no such variable.
        /// </summary>
        static string Variable(string parameters, string name) =>
            Doc(parameters).SelectSingleNode("//*[local-name()='DtmVariable'][@name='" + name + "']")?.InnerText;

        /// <summary>
        /// Builds the function-call document that InvokeFunctionRequest takes, naming the function
        /// by the id GetFunctions lists.
        /// </summary>
        static string FunctionCall(int id) =>
            "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\"><FDTFunctionCall func:functionId=\"" + id + "\"/></FDT>";

        /// <summary>
        /// The help opener writes its log asynchronously, so the reader waits until a complete line
        /// is in the file.
        /// </summary>
        static string WaitFile(string file)
        {
            // Polls up to 250 times 20 ms, about 5 s, until the file exists and ends in a newline,
            // so a half-written line isn't read.
            for (int i = 0; i < 250 && !(File.Exists(file) && File.ReadAllText(file).EndsWith("\n")); i++) Thread.Sleep(20);
            // Gives null if the file never appeared, which makes the path assertion fail with a
            // visible value.
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }

        [Fact]
        public void CreateAndInitNewFillsTheDatasetWithTheDeviceDefaults()
        {
            var dtm = Start(new TestFrame());
            // An empty string as the first argument asks for the whole parameter document.
            string p = ((IDtmParameter)dtm).GetParameters("");
            Assert.Equal("VIM3", Attr(p, "//*[local-name()='DtmDeviceType']/*[local-name()='VersionInformation']/@name"));
            // The device defaults come from the init step in Start; the test below started with
            // init: false relies on that step being skipped.
            Assert.Equal("130", Variable(p, "VarMDC1Zoom"));
            Assert.Equal("1.28", Variable(p, "VarIQFunctionVRMS"));
            Assert.Equal("-40", Variable(p, "VarIQFunctionTemperatureSP1"));
        }

        [Fact]
        public void GetInformationReportsTheDtmAndTheVim3DeviceType()
        {
            string info = ((IDtmInformation)Start(new TestFrame(), init: false)).GetInformation("");
            Assert.Equal("VIM3", Attr(info, "//*[local-name()='DtmInfo']/*[local-name()='VersionInformation']/@name"));
            Assert.Equal("1.0.0.6", Attr(info, "//*[local-name()='DtmInfo']/*[local-name()='VersionInformation']/@version"));
            var type = Doc(info).SelectSingleNode("//*[local-name()='DtmDeviceType']");
            Assert.Equal("1", type.Attributes["manufacturerId"].Value);
            // The device type id is written in decimal: 0x100705 is 1050373, the figure the
            // identification tests compare with.
            Assert.Equal((0x100705).ToString(), type.Attributes["deviceTypeId"].Value);
            Assert.Equal("2C4CD8B8-D509-4ECB-94A7-019F12569C8B", type.SelectSingleNode(".//@*[local-name()='busCategory']").Value);
            // Order matters: English (1033) is listed before German (1031).
            Assert.Equal(new[] { "1033", "1031" }, type.SelectNodes(".//*[local-name()='Language']/@*").Cast<XmlNode>().Select(n => n.Value));
        }

        [Fact]
        public void DeviceIdentificationGivesTheIoLinkIds()
        {
            var dtm = Start(new TestFrame(), init: false);
            // Identification is asked for the DTM's own device type XML, so the answer must
            // contain a matching DeviceIdentification.
            string ident = ((IDtmInformation2)dtm).GetDeviceIdentificationInformation(DeviceType(dtm), "");
            Assert.Equal("specificSupport", Attr(ident, "//*[local-name()='DeviceIdentification']/@*[local-name()='idDTMSupportLevel']"));
            Assert.Equal("1", Attr(ident, "//*[local-name()='IdManufacturer']/@*[local-name()='manufacturerId']"));
            Assert.Equal("1050373", Attr(ident, "//*[local-name()='IdTypeID']/@*[local-name()='deviceTypeId']"));
        }

        [Fact]
        public void SetParametersTagReachesTheTagVariablesAndTheFrame()
        {
            var frame = new TestFrame();
            var dtm = Start(frame);
            // A DtmDevice carrying only fdt:tag changes the tag and leaves the other values as
            // they are.
            Assert.True(((IDtmParameter)dtm).SetParameters("", "<FDT " + Ns + "><DtmDevice fdt:tag=\"PUMP_7\"/></FDT>"));
            string p = ((IDtmParameter)dtm).GetParameters("");
            Assert.Equal("PUMP_7", Attr(p, "//*[local-name()='DtmDevice']/@*[local-name()='tag']"));
            // One tag feeds both the location tag and the device tag variables.
            Assert.Equal("PUMP_7", Variable(p, "VarLocationTag"));
            Assert.Equal("PUMP_7", Variable(p, "VarTag"));
            Assert.Equal("VIM3 vibration sensor with IO-Link", Attr(p, "//*[local-name()='DtmDevice']/*[local-name()='VersionInformation']/@descriptor"));
            // The first argument of the recorded callback is the DTM's system tag, and the second
            // is the parameter XML carrying the new tag.
            Assert.Contains(frame.Of("OnParameterChanged"), c => c[0] == "VIM3_1" && c[1].Contains("fdt:tag=\"PUMP_7\""));
        }

        [Fact]
        public void GetFunctionsListsConfigurationHelpAndTheHiddenCompareDialog()
        {
            string f = ((IDtm)Start(new TestFrame())).GetFunctions("");
            var doc = Doc(f);
            XmlElement Fn(int id) => (XmlElement)doc.SelectSingleNode("//*[@functionId='" + id + "']");
            // The exact list and order of function ids: configuration, help and the compare
            // dialog.
            Assert.Equal(new[] { "100", "190", "500" }, doc.SelectNodes("//@functionId").Cast<XmlNode>().Select(n => n.Value));
            Assert.Equal("PFVim3Dtm.ConfigurationControl", Fn(100).GetAttribute("progId"));
            Assert.Equal("1", Fn(100).GetAttribute("hasPrintOutput"));
            Assert.Equal("Help", Fn(190).GetAttribute("label"));
            Assert.Equal("PFVim3Dtm.ConnectUpDownControl", Fn(500).GetAttribute("progId"));
            // Function 500 is listed but has visible="0", so a frame doesn't offer it in menus;
            // the DTM asks for it itself after connecting.
            Assert.Equal("0", Fn(500).GetAttribute("visible"));
        }

        [Fact]
        public void Function190OpensTheHelpFileOfTheLanguage()
        {
            // RecordHelp, from the shared Fdt helpers, gives the path of a log file that the help
            // opener writes the opened path to.
            string log = RecordHelp();
            var frame = new TestFrame();
            var dtm = Start(frame);
            Assert.True(((IDtm)dtm).InvokeFunctionRequest("inv190", FunctionCall(190)));
            // The help folder is the language id in hex: 1033 is 0x409.
            Assert.Equal(Path.Combine(DataPath, "help/409/index.html"), WaitFile(log));
            // Exactly one finish callback, with the invoke id and success.
            Assert.Equal(new[] { "VIM3_1", "inv190", "True" }, frame.Of("OnInvokedFunctionFinished").Single());
        }

        [Fact]
        public void SetLanguageGermanRelabelsAndSwitchesTheHelpFile()
        {
            string log = RecordHelp();
            var dtm = Start(new TestFrame());
            // 1031 is 0x407, so German help is expected from the folder 407.
            Assert.True(((IDtm)dtm).SetLanguage(1031));
            Assert.Equal("Hilfe", Attr(((IDtm)dtm).GetFunctions(""), "//*[@functionId='190']/@label"));
            Assert.Equal("VIM3 Schwingungssensor mit IO-Link",
                Attr(((IDtmParameter)dtm).GetParameters(""), "//*[local-name()='DtmDevice']/*[local-name()='VersionInformation']/@descriptor"));
            ((IDtm)dtm).InvokeFunctionRequest("inv", FunctionCall(190));
            Assert.Equal(Path.Combine(DataPath, "help/407/index.html"), WaitFile(log));
        }

        [Fact]
        public void SingleInstanceDataAccessAnswersFromTheInstanceItemList()
        {
            var sida = (IDtmSingleInstanceDataAccess)Start(new TestFrame());
            var list = Doc(sida.GetItemList());
            Assert.Equal("x-schema:DTMItemListSchema.xml", list.DocumentElement.NamespaceURI);
            // The instance item list exposes no items, which is why even VarTag counts as unknown
            // in the Read test below.
            Assert.Empty(list.SelectNodes("//*[local-name()='DtmItemInfoList']/*"));
        }

        [Fact]
        public void SingleDeviceDataAccessAnswersThroughTheContainer()
        {
            var frame = new TestFrame();
            var sdda = (IDtmSingleDeviceDataAccess)Start(frame);
            sdda.ItemListRequest("list1");
            // The answer of the device interface arrives through the frame's callback, so the test
            // waits for it instead of taking a return value.
            var answer = frame.WaitFor("OnItemListResponse").Single();
            Assert.Equal("list1", answer[0]);
            Assert.Empty(Doc(answer[1]).SelectNodes("//*[local-name()='DtmItemInfoList']/*"));
        }

        [Fact]
        public void SaveAndLoadKeepTheValuesAndTheTag()
        {
            var first = Start(new TestFrame());
            ((IDtmParameter)first).SetParameters("", "<FDT " + Ns + "><DtmDevice fdt:tag=\"FAN_2\"/></FDT>");
            // Values are changed in the saved XML by exact text replacement. The replacement
            // depends on the serializer writing name, dataType and the value in this form; if that
            // form changes, nothing is replaced and the assertions for 60 and 2.5 fail.
            string saved = ((IDtmPersistence)first).Save()
                .Replace("name=\"VarMDC1Zoom\" dataType=\"Int32\">130<", "name=\"VarMDC1Zoom\" dataType=\"Int32\">60<")
                .Replace("name=\"VarSwitchPoint11SP1\" dataType=\"Single\">0<", "name=\"VarSwitchPoint11SP1\" dataType=\"Single\">2.5<");
            // init: false skips the step that fills in the defaults, so every value comes from
            // Load.
            var second = Start(new TestFrame(), init: false);
            Assert.True(((IDtmPersistence)second).Load(saved));
            string again = ((IDtmPersistence)second).Save();
            // Flattens every variable to name=value in document order. The ';' in the Contains
            // checks keeps, for example, 60 from also matching 600.
            string Vars(string xml) => string.Join(";", Doc(xml).SelectNodes("//*[local-name()='DtmVariable']").Cast<XmlElement>().Select(e => e.GetAttribute("name") + "=" + e.InnerText));
            Assert.Contains("VarMDC1Zoom=60;", Vars(again));
            Assert.Contains("VarSwitchPoint11SP1=2.5;", Vars(again));
            // All variables, not just the two that were edited, must survive Load and Save
            // unchanged.
            Assert.Equal(Vars(saved), Vars(again));
            Assert.Contains("fdt:tag=\"FAN_2\"", again);
        }

        [Fact]
        public void PrepareToReleaseTellsTheFrame()
        {
            var frame = new TestFrame();
            Assert.True(((IDtm)Start(frame)).PrepareToRelease());
            // WaitFor, because the release callback may arrive after PrepareToRelease has
            // returned.
            Assert.Equal(new[] { "VIM3_1" }, frame.WaitFor("OnPreparedToRelease").Single());
        }

        [Fact]
        public void RegistrationWritesAndDeletesTheDtmCategories()
        {
            // A fresh key under HKEY_CURRENT_USER stands in for the CLSID key, so the test needs
            // no admin rights and runs don't collide.
            string key = @"HKEY_CURRENT_USER\Software\Vim3DtmTests\CLSID\{" + Guid.NewGuid() + "}";
            // Single throws unless exactly one static method carries the attribute, so a second or
            // a missing register function fails the test.
            MethodInfo Fn(Type attr) => typeof(DtmMain).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Single(m => m.IsDefined(attr));
            Fn(typeof(ComRegisterFunctionAttribute)).Invoke(null, new object[] { key });
            // Registry.CurrentUser takes paths relative to the hive, so the hive prefix of the key
            // string is cut off.
            string path = key.Substring(@"HKEY_CURRENT_USER\".Length) + @"\Implemented Categories";
            using (var cats = Registry.CurrentUser.OpenSubKey(path))
                Assert.Equal(new[] { "{036D1490-387B-11D4-86E1-00E0987270B9}", "{036D1491-387B-11D4-86E1-00E0987270B9}" }, cats.GetSubKeyNames().Select(s => s.ToUpperInvariant()).OrderBy(s => s));
            Fn(typeof(ComUnregisterFunctionAttribute)).Invoke(null, new object[] { key });
            // Unregistering must remove the whole Implemented Categories key, not only its
            // subkeys.
            Assert.Null(Registry.CurrentUser.OpenSubKey(path));
            // Removes the test's own tree; false keeps it from throwing if the tree is already
            // gone.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Vim3DtmTests", false);
        }

        // Rules and error paths the jobs rest on

        [Fact]
        public void UnknownDeviceNameFallsBackToTheFirstDeviceAndIsNotIdentified()
        {
            // A device type with other ids and a name the DTM doesn't know.
            string other = "<FDT " + Ns + "><fdt:DtmDeviceType manufacturerId=\"9\" deviceTypeId=\"9\"><fdt:VersionInformation name=\"VIM9\"/></fdt:DtmDeviceType></FDT>";
            var dtm = Start(new TestFrame(), other);
            var type = Doc(((IDtmParameter)dtm).GetParameters("")).SelectSingleNode("//*[local-name()='DtmDeviceType']");
            Assert.Equal("1", type.Attributes["manufacturerId"].Value);
            // The fallback reports the first device type, with manufacturer 1 and type 1050373
            // (0x100705), not the requested ids.
            Assert.Equal("1050373", type.Attributes["deviceTypeId"].Value);
            string ident = ((IDtmInformation2)dtm).GetDeviceIdentificationInformation(other, "");
            Assert.NotNull(Doc(ident).SelectSingleNode("//*[local-name()='DeviceIdentifications']"));
            // An unknown type still gets a well-formed answer, but one with no
            // DeviceIdentification entry.
            Assert.Null(Doc(ident).SelectSingleNode("//*[local-name()='DeviceIdentification']"));
        }

        [Fact]
        public void LanguageWithoutHelpFilesOpensTheDefaultHelpFile()
        {
            string log = RecordHelp();
            var dtm = Start(new TestFrame());
            ((IDtm)dtm).SetLanguage(1036);
            ((IDtm)dtm).InvokeFunctionRequest("inv", FunctionCall(190));
            // 1036 has no help folder, so the English folder 409 is used.
            Assert.Equal(Path.Combine(DataPath, "help/409/index.html"), WaitFile(log));
        }

        [Fact]
        public void SingleInstanceReadAndWriteOfUnknownIdsAnswerTheirErrors()
        {
            var sida = (IDtmSingleInstanceDataAccess)Start(new TestFrame());
            string read = sida.Read("<FDT " + ItemNs + "><DtmItemSelectionList><DtmItemSelection fdt:id=\"VarTag\"/><DtmItemSelection fdt:id=\"Nope\"/></DtmItemSelectionList></FDT>");
            // The answer keeps every requested id in request order, unknown ones included.
            Assert.Equal(new[] { "VarTag", "Nope" }, Doc(read).SelectNodes("//*[local-name()='DtmItemList']/*/@*[local-name()='id']").Cast<XmlNode>().Select(n => n.Value));
            // Two errors: VarTag is a dataset variable but not in the empty instance item list, so
            // it fails like Nope.
            Assert.Equal(2, Regex(read, "Variable id not found"));
            string write = sida.Write("<FDT " + ItemNs + "><DtmItemList><DtmItem fdt:id=\"Nope\"><Variant><StringData string=\"x\"/></Variant></DtmItem></DtmItemList></FDT>");
            Assert.Equal(1, Regex(write, "Variable id not found"));
            // An empty selection gives an empty string, not an empty list document.
            Assert.Equal("", sida.Read("<FDT " + ItemNs + "><DtmItemSelectionList/></FDT>"));
        }

        [Fact]
        public void SingleDeviceReadAndWriteOfUnknownIdsAnswerTheirErrorsThroughTheContainer()
        {
            var frame = new TestFrame();
            var sdda = (IDtmSingleDeviceDataAccess)Start(frame);
            sdda.ReadRequest("r1", "<FDT " + ItemNs + "><DtmItemSelectionList><DtmItemSelection fdt:id=\"Nope\"/></DtmItemSelectionList></FDT>");
            sdda.WriteRequest("w1", "<FDT " + ItemNs + "><DtmItemList><DtmItem fdt:id=\"Nope\"><Variant><NumberData number=\"3\"/></Variant></DtmItem></DtmItemList></FDT>");
            var read = frame.WaitFor("OnReadResponse").Single();
            var write = frame.WaitFor("OnWriteResponse").Single();
            Assert.Equal("r1", read[0]);
            Assert.Equal(1, Regex(read[1], "Variable id not found"));
            Assert.Equal("w1", write[0]);
            Assert.Equal(1, Regex(write[1], "Variable id not found"));
            // r1 has already been answered, and cancelling it returns false.
            Assert.False(sdda.CancelRequest("r1"));
        }

        /// <summary>
        /// what is used as a regular expression; the texts counted here contain no regex
        /// metacharacters.
        /// </summary>
        static int Regex(string s, string what) => System.Text.RegularExpressions.Regex.Matches(s, what).Count;
    }
}
