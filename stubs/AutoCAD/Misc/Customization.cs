// Stand-in for the AutoCAD customization (CUIx) API, written from the plug-ins' calls.
// The stand-in's customization file is a small XML file of its own (a real CUIx is a packed archive):
// <CustomizationSection><MenuGroup Name=".."><MacroGroup Name=".."><MenuMacro Name=".." Command=".." Tag=".."/></MacroGroup>
// <ButtonGroup Name=".."><ButtonItem Macro=".."/></ButtonGroup></MenuGroup></CustomizationSection>
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.AutoCAD.Customization
{
    public partial class CustomizationSection
    {
        readonly string fileName;
        public CustomizationSection(string fileName)
        {
            this.fileName = fileName;
            var root = XDocument.Load(fileName).Root;
            var mg = root.Element("MenuGroup");
            MenuGroup = new MenuGroup((string)mg.Attribute("Name"));
            foreach (var g in mg.Elements("MacroGroup"))
            {
                var macroGroup = new MacroGroup((string)g.Attribute("Name"), MenuGroup);
                foreach (var m in g.Elements("MenuMacro"))
                    new MenuMacro(macroGroup, (string)m.Attribute("Name"), (string)m.Attribute("Command"), (string)m.Attribute("Tag"));
            }
            foreach (var b in mg.Elements("ButtonGroup"))
            {
                var group = new ButtonGroup((string)b.Attribute("Name"));
                MenuGroup.MouseButtons.Add(group);
                foreach (var i in b.Elements("ButtonItem"))
                    group.ButtonItems.Add(new ButtonItem(group, MenuGroup.FindMacro((string)i.Attribute("Macro"))));
            }
        }

        public MenuGroup MenuGroup { get; }
        public string CUIFileBaseName { get { return Path.GetFileNameWithoutExtension(fileName); } }

        /// <summary>
        /// checkForChanges is ignored: this stub always rewrites the file in its own XML form and
        /// returns true, while AutoCAD skips the write when the flag is set and nothing has
        /// changed.
        /// </summary>
        public bool Save(bool checkForChanges)
        {
            var mg = new XElement("MenuGroup", new XAttribute("Name", MenuGroup.Name ?? ""),
                MenuGroup.MacroGroups.Select(g => new XElement("MacroGroup", new XAttribute("Name", g.Name ?? ""),
                    g.MenuMacros.Select(m => new XElement("MenuMacro", new XAttribute("Name", m.macro.Name ?? ""),
                        new XAttribute("Command", m.macro.Command ?? ""), new XAttribute("Tag", m.ElementID ?? ""))))),
                MenuGroup.MouseButtons.Select(b => new XElement("ButtonGroup", new XAttribute("Name", b.Name ?? ""),
                    b.ButtonItems.Select(i => new XElement("ButtonItem", new XAttribute("Macro", i.MenuMacroReference?.macro.Name ?? ""))))));
            new XDocument(new XElement("CustomizationSection", mg)).Save(fileName);
            return true;
        }
    }

    public partial class MenuGroup
    {
        internal MenuGroup(string name) { Name = name; }
        public string Name { get; set; }
        public List<MacroGroup> MacroGroups { get; } = new List<MacroGroup>();
        public List<ButtonGroup> MouseButtons { get; } = new List<ButtonGroup>();
        internal MenuMacro FindMacro(string name)
        {
            return MacroGroups.SelectMany(g => g.MenuMacros).FirstOrDefault(m => m.macro.Name == name);
        }
    }

    public partial class MacroGroup
    {
        public MacroGroup(string name, MenuGroup parent) { Name = name; parent.MacroGroups.Add(this); }
        public string Name { get; set; }
        public List<MenuMacro> MenuMacros { get; } = new List<MenuMacro>();
    }

    public partial class Macro
    {
        public string Name { get; set; }
        public string Command { get; set; }
    }

    public partial class MenuMacro
    {
        public MenuMacro(MacroGroup parent, string name, string command, string tag)
        {
            macro = new Macro { Name = name, Command = command };
            ElementID = tag;
            parent.MenuMacros.Add(this);
        }
        public Macro macro { get; }
        public string ElementID { get; set; }
    }

    public partial class ButtonGroup
    {
        public ButtonGroup(string name) { Name = name; }
        public string Name { get; set; }
        public List<ButtonItem> ButtonItems { get; } = new List<ButtonItem>();
    }

    public partial class ButtonItem
    {
        readonly ButtonGroup parent;
        public ButtonItem(ButtonGroup parent, MenuMacro macro) { this.parent = parent; MenuMacroReference = macro; }
        public MenuMacro MenuMacroReference { get; private set; }
        /// <summary>Puts another item in this item's place in its button group.</summary>
        public void Replace(ButtonItem item)
        {
            int i = parent.ButtonItems.IndexOf(this);
            if (i >= 0) parent.ButtonItems[i] = item;
        }
    }
}
