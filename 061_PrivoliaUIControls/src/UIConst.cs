/*
 * Holds the program's shared colors, fonts and one row height as public static fields, and lets a
 * plain text file override the Color and Font fields at run time. SetupUIConstantTweaking reads
 * that file as Name=Value lines, finds each field by reflection, parses the value through
 * GetObjectByCode into GetColorCode or GetFontCode, and stores it with SetObject. When the file
 * exists but is empty, GenerateTweakFile fills it with a template that lists every public static
 * field under headers from GetIntroSummary. Because the fields are static, an override changes the
 * value for the whole process from then on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace Privolia.UI.Controls
{
    /// <summary>
    /// Every shared value is static. An instance is needed only to run the override pass, which
    /// reflects on this.GetType().
    /// </summary>
    public class UIConst
    {
        public UIConst()
        {
        }

        /// <summary>
        /// Run this before code reads the fields it should see changed. A Color is a struct and is
        /// copied when read, and an override assigns a new Font object, so anything that read a
        /// field earlier keeps the old value.
        /// </summary>
        public void SetupUIConstantTweaking(string filename)
        {
            // A missing file is not an error; every field simply keeps its compiled-in value.
            bool isFileExists = System.IO.File.Exists(filename);
            if (!isFileExists)
                return;

            FileInfo fi = new FileInfo(filename);
            // The template is written back into this same file, so creating an empty file and
            // running once produces a list of Name= lines. Those values are blank, so that run
            // changes no field.
            if (fi.Length == 0)  // File empty, populating keys of tweakable data types with empty values.
                GenerateTweakFile(filename);
            else
            {
                // Each line is trimmed before it is tested, so indented entries and indented
                // comments are handled the same as unindented ones.
                StreamReader sr = new StreamReader(filename);
                string line = string.Empty;
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Trim();
                    // Every header line that GetIntroSummary writes starts with '#', so a
                    // generated file reads back without errors.
                    if (line.StartsWith("#") || line.StartsWith("//"))
                        continue;

                    // Exactly one '=' is required. "Name=" gives two parts with an empty value,
                    // "A=B=C" gives three parts and is ignored, and a blank line gives one part
                    // and is skipped.
                    string[] lineArray = line.Split("=".ToCharArray());
                    if (lineArray.Length != 2)
                        continue;
                    
                    string key = lineArray[0].Trim();
                    // The name match is case-sensitive, and unknown names are skipped without any
                    // message.
                    FieldInfo info = this.GetType().GetField(key);
                    if (info == null)
                        continue;

                    // Fields of any other type, such as the int row height, appear in the template
                    // but are never set.
                    if (IsTypeSupportedForTweaking(info.FieldType))
                    {
                        string code = lineArray[1].Trim();

                        try
                        {
                            // An empty value leaves the field as it is, which is exactly what
                            // every line of a fresh template holds.
                            if (code != string.Empty)
                            {
                                object obj = GetObjectByCode(info.FieldType, code);
                                SetObject(key, obj);
                            }
                        }
                        catch (System.FormatException)
                        {
                            // Only FormatException is caught, so a bad color or font shows the
                            // offending line and reading continues. An unknown font style name
                            // instead throws a general Exception from StringToEnum, which is not
                            // caught here and ends the pass.
                            System.Windows.Forms.MessageBox.Show("Invalid Format: " + key + "=" + code);
                        }
                    }

                }
                sr.Close();
            }
        }


        /// <summary>
        /// Searches public static fields, inherited ones included, for an exact name, and assigns
        /// only when the field's current value has the same runtime type as the parsed object, so a
        /// Color field never receives a Font.
        /// </summary>
        private bool SetObject(string name, Object obj)
        {
            bool ret = true;
            Type type = this.GetType();

            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
            foreach (FieldInfo info in fields)
            {
                string infoName = info.Name;
                if (!name.Equals(infoName))
                    continue;

                if (info.GetValue(null).GetType() == obj.GetType())
                {
                    // For a static field SetValue ignores the target object, so this assignment
                    // applies to the whole process and not to this instance.
                    info.SetValue(this, obj);
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Dispatches on the field's declared type. SetupUIConstantTweaking calls this only after
        /// IsTypeSupportedForTweaking accepts the type, so one of the two branches is taken.
        /// </summary>
        private object GetObjectByCode(Type type, string code)
        {
            if (type == typeof(System.Drawing.Color))
                return GetColorCode(code);
            else if (type == typeof(System.Drawing.Font))
                return this.GetFontCode(code);

            return null;
        }

        /// <summary>
        /// Takes bare hex digits with no '#' or "0x": eight digits are read as AARRGGBB and six as
        /// RRGGBB with alpha 255. For example, "FFEEDD" gives R=255, G=238, B=221, A=255, while
        /// "#FFEEDD" has seven characters and throws FormatException.
        /// </summary>
        private System.Drawing.Color GetColorCode(string color)
        {
            int A = 255;
            int R = 0;
            int G = 0;
            int B = 0;
            if (color.Length == 8)
            {
                // Two hex digits always parse to a value from 0 to 255, so FromArgb never gets an
                // out-of-range channel; a non-hex character throws FormatException.
                A = Int32.Parse(color.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                R = Int32.Parse(color.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                G = Int32.Parse(color.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                B = Int32.Parse(color.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            else if (color.Length == 6)
            {
                R = Int32.Parse(color.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                G = Int32.Parse(color.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                B = Int32.Parse(color.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            else if (color.Length > 0)
                throw new System.FormatException();

            // An empty string falls through to opaque black, but SetupUIConstantTweaking never
            // passes one because it skips empty values.
            return System.Drawing.Color.FromArgb(A, R, G, B);
        }

        /// <summary>
        /// Splits the value on commas into a family name, a size and an optional third part of
        /// '|'-separated style names. Fewer than two parts, or a size that does not parse, throws
        /// FormatException.
        /// </summary>
        private System.Drawing.Font GetFontCode(string fontStr)
        {
            //Example: "Tahoma,8.5" or "Tahoma,8.5,Bold". Make sure the 1st parameter is a valid font name.

            string[] parms = fontStr.Split(",".ToCharArray());
            if (parms.Length < 2)
                throw new System.FormatException();

            // Only the name and the size are trimmed. Style names are used exactly as split, so
            // "Tahoma,8.5, Bold" hands " Bold" to StringToEnum, which finds no match and throws.
            string fontName = parms[0].Trim();
            // float.Parse uses the invariant culture, so the decimal separator is always a dot,
            // as in "8.5".
            float fontSize = float.Parse(parms[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);

            // Regular is the zero flag, so OR-ing the parsed styles onto it leaves just those
            // styles; "Bold|Italic" gives Bold and Italic.
            System.Drawing.FontStyle sty = System.Drawing.FontStyle.Regular;
            // Styles are read only when there are exactly three parts. With a fourth comma the
            // style part is ignored and the font stays Regular.
            if (parms.Length == 3)
            {
                //multiple styles: Bold|Italic|Strikeout|Underline
                string[] styles = parms[2].Split("|".ToCharArray());
                foreach (string styleStr in styles)
                    sty |= (System.Drawing.FontStyle)StringToEnum(typeof(System.Drawing.FontStyle), styleStr);
            }

            // A size of zero or less makes this constructor throw ArgumentException, which the
            // caller does not catch. An unknown family is silently replaced by another one, which
            // the Name check below detects.
            System.Drawing.Font font = new System.Drawing.Font(fontName, fontSize, sty);
            // OriginalFontName is the family that was asked for and Name is the one actually used.
            // The substituted font is still returned and applied after the message.
            if (font.Name != font.OriginalFontName)
                System.Windows.Forms.MessageBox.Show(string.Format("Unrecognized Font name {0} used {1} instead", font.OriginalFontName, font.Name));

            return font;
        }

        /// <summary>
        /// Compares the text with the enum type's public field names, exactly and case-sensitively,
        /// and returns the boxed member value. Any other text throws a general Exception rather
        /// than a FormatException.
        /// </summary>
        private static object StringToEnum(Type type, string value)
        {
            FieldInfo[] infos = type.GetFields();
            foreach (FieldInfo info in infos)
            {
                if (info.Name == value)
                    return info.GetValue(null);
            }
            throw new Exception(String.Format("Cannot convert {0} to enum type {1}", value, type.ToString()));
        }

        /// <summary>
        /// Groups all public static fields, inherited ones included, by field type: Color and Font
        /// fields go under their full type name, such as System.Drawing.Color, and every other
        /// field goes under "Others". Each group is written as a header followed by one "Name="
        /// line per field, replacing the file's contents.
        /// </summary>
        private void GenerateTweakFile(string filename)
        {
            StreamWriter sw = new StreamWriter(filename);
            Type type = this.GetType();
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);

            Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
            string key = "Others";
            
            foreach (FieldInfo info in fields)
            {
                string infoName = info.Name;
                key = "Others";
                if (IsTypeSupportedForTweaking(info.FieldType))
                    key = info.FieldType.ToString();

                if (!dictionary.ContainsKey(key))
                    dictionary.Add(key, new List<string>());

                // Within a group, names appear in the order that GetFields returned them.
                dictionary[key].Add(infoName);
            }

            foreach (string type_id in dictionary.Keys)
            {
                sw.Write(this.GetIntroSummary(type_id));
                foreach (string name in dictionary[type_id])
                    sw.WriteLine(name + "=");
            }

            sw.Close();
        }

        /// <summary>
        /// This is the single check for which field types the file can override. A type added here
        /// also needs its own branch in GetObjectByCode, which otherwise returns null for it.
        /// </summary>
        private bool IsTypeSupportedForTweaking(Type dataType)
        {
            if (dataType == typeof(System.Drawing.Color) ||
                dataType == typeof(System.Drawing.Font))
                return true;

            return false;
        }

        /// <summary>
        /// Builds one section header: a rule of '#' characters, the group name, format examples for
        /// Color and Font or a note for other groups, a closing rule and a blank line.
        /// </summary>
        private string GetIntroSummary(string key)
        {
            string textData = string.Empty;
            string crlf = "\r\n";
            string break_line = "#####################################################" + crlf;
            textData += break_line;
            textData += "# " + key + crlf;

            // The key is compared with the type's full name because GenerateTweakFile uses
            // FieldType.ToString() as its group key.
            if (key == typeof(System.Drawing.Color).ToString())
            {
                textData += "# Example:" + crlf;
                textData += "# \"VariableName=FFEEDD\" (RGB)" + crlf;
                textData += "# \"VariableName=CCFFEEDD\" (ARGB)" + crlf;
            }
            else if (key == typeof(System.Drawing.Font).ToString())
            {
                textData += "# Example:" + crlf;
                textData += "# VariableName=Tahoma,8.5" + crlf;
                textData += "# VariableName=Tahoma,7.5,Bold|Italic|Strikeout|Underline" + crlf;
            }
            else
                textData += "# Currently not supported types" + crlf;

            textData += break_line + crlf;

            return textData;
        }

        /// <summary>
        /// These are the base palette fields. Many fields further down are initialized from them,
        /// so they must stay declared first.
        /// </summary>
        public static System.Drawing.Color SageBlack = System.Drawing.Color.FromArgb(43, 36, 33);
        public static System.Drawing.Color SageWhite = System.Drawing.Color.White;
        public static System.Drawing.Color SageGrey = System.Drawing.Color.FromArgb(77, 79, 82);
        public static System.Drawing.Color SageDarkGrey = System.Drawing.Color.FromArgb(60, 65, 78);
        public static System.Drawing.Color SageLightGrey = System.Drawing.Color.FromArgb(224, 225, 221);
        public static System.Drawing.Color SageSilverGrey = System.Drawing.Color.FromArgb(246, 246, 246);
        public static System.Drawing.Color SageDisableGrey = System.Drawing.Color.FromArgb(186, 186, 186);
        public static System.Drawing.Color SageBlue = System.Drawing.Color.FromArgb(0, 164, 207);
        public static System.Drawing.Color SageActionBlue = System.Drawing.Color.FromArgb(0, 156, 197);
        public static System.Drawing.Color SageActionHoverBlue = System.Drawing.Color.FromArgb(51,182,217);
        public static System.Drawing.Color SageHoverBlue = System.Drawing.Color.FromArgb(229, 248, 250);
        public static System.Drawing.Color SagePressedBlue = System.Drawing.Color.FromArgb(204, 236, 248);
        public static System.Drawing.Color SageGreen = System.Drawing.Color.FromArgb(56, 199, 42);
        public static System.Drawing.Color SageOrange = System.Drawing.Color.FromArgb(255, 153, 0);
        public static System.Drawing.Color SageDarkOrange = System.Drawing.Color.FromArgb(255, 84, 0);


        public static System.Drawing.Color GreyoutColor = System.Drawing.Color.FromArgb(219, 228, 239);
        public static System.Drawing.Color InfoBkgdColor = System.Drawing.Color.FromArgb(231, 231, 245);
        public static System.Drawing.Color InfoTxtColor = System.Drawing.Color.FromArgb(0, 0, 160);
        public static System.Drawing.Color DefaultColor = System.Drawing.Color.FromArgb(230, 230, 230);
        public static System.Drawing.Color SimplyOldDefaultColor = System.Drawing.Color.FromArgb(255, 251, 240);

        public static System.Drawing.Color NavMenuItem_RegularBG_Top = System.Drawing.Color.FromArgb(239, 239, 239);
        public static System.Drawing.Color NavMenuItem_RegularBG_Middle = System.Drawing.Color.FromArgb(194, 194, 194);
        public static System.Drawing.Color NavMenuItem_RegularBG_Base = System.Drawing.Color.FromArgb(239, 239, 239);
        public static System.Drawing.Color NavMenuItem_HoverBG_Top = System.Drawing.Color.FromArgb(211, 239, 250);
        public static System.Drawing.Color NavMenuItem_HoverBG_Middle = System.Drawing.Color.FromArgb(87, 193, 233);
        public static System.Drawing.Color NavMenuItem_HoverBG_Base = System.Drawing.Color.FromArgb(211, 239, 250);
        public static System.Drawing.Color NavMenuItem_SelectedBG = System.Drawing.Color.White;
        public static System.Drawing.Color NavMenuItem_Divider = System.Drawing.Color.FromArgb(134, 137, 142);
        /// <summary>
        /// Static initializers run in declaration order, so this copies the value of
        /// NavMenuItem_RegularBG_Middle once. A later override of that field does not change this
        /// one, and this one can be overridden separately.
        /// </summary>
        public static System.Drawing.Color NavMenuItem_Border = NavMenuItem_RegularBG_Middle;
        public static System.Drawing.Color NavMenuItem_Spacer = System.Drawing.Color.FromArgb(240, 240, 240);
        public static System.Drawing.Color NavMenuItem_Caption = System.Drawing.Color.FromArgb(51, 51, 51);
        public static System.Drawing.Color NavMenuItem_Caption_Hover = System.Drawing.Color.FromArgb(51, 51, 51);
        public static System.Drawing.Color NavMenuItem_Caption_Selected = System.Drawing.Color.FromArgb(0, 0, 0);

        public static System.Drawing.Color NavMenu_ShortcutLine = System.Drawing.Color.FromArgb(153, 153, 153);

        public static System.Drawing.Color DataGridView_RegularLineBackColor = System.Drawing.Color.White;
        public static System.Drawing.Color DataGridView_RegularLineForeColor = System.Drawing.Color.Black;
        public static System.Drawing.Color DataGridView_AlternateLineBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
        public static System.Drawing.Color DataGridView_AlternateLineForeColor = System.Drawing.Color.Black;
        public static System.Drawing.Color DataGridView_SelectedLineBackColor = System.Drawing.Color.FromArgb(213, 239, 250);
        public static System.Drawing.Color DataGridView_SelectedLineForeColor = System.Drawing.Color.Black;

        public static System.Drawing.Color NavBar_BG = System.Drawing.Color.FromArgb(230, 230, 230);
        public static System.Drawing.Color HomeWindow_BG = System.Drawing.Color.White;
        public static System.Drawing.Color HomeWindowModuleTitle_BG = System.Drawing.Color.FromArgb(153, 153, 153);
        /// <summary>
        /// This follows the same copy rule, so overriding the base palette field it is taken from
        /// leaves this field unchanged.
        /// </summary>
        public static System.Drawing.Color ClassicHomeWindowModuleTitle_BG = SageWhite;

        public static System.Drawing.Font DefaultFont = new System.Drawing.Font("Tahoma", 8.25f);
        /// <summary>
        /// The last constructor argument is the GDI character set, and GraphicsUnit.Point makes the
        /// size a point size.
        /// </summary>
        public static System.Drawing.Font NewDefaultFont = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        public static System.Drawing.Font NewDefaultFontBold = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        public static System.Drawing.Font NewDefaultFontLarge = new System.Drawing.Font("Arial", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        public static System.Drawing.Font NewDefaultFontLargeBold = new System.Drawing.Font("Arial", 10.5f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        public static System.Drawing.Font NewModuleTitleFont = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

        // New Colours based on the brand guidelines.
        // There are obsolete definitions in the controls above.
        public static System.Drawing.Color Form_TitleBar = SageWhite;	// Title bar area of the window (PBe & PI)
        /// <summary>
        /// Like the aliases above, each field here takes a copy of a base palette value when the
        /// class initializes. It must stay declared after the field it copies, or it would read the
        /// still-default Color value.
        /// </summary>
        public static System.Drawing.Color Form_TitleFontColor = SageBlack;   //Title bar font color (PBe & PI)
        public static System.Drawing.Color Form_Border = SageLightGrey;				// Window Border (PBe & PI)
        public static System.Drawing.Color Menu_BarBackground = SageDarkGrey; // Menubar background (PBe & PI)
        public static System.Drawing.Color Menu_DropBackground = SageWhite; // Background of dropdown and popup menus & combos
        public static System.Drawing.Color Menu_Highlight = SageBlue;              // Item menu highlight background
        public static System.Drawing.Color Menu_Pressed = SageBlue;      // Popup menu pressed background
        public static System.Drawing.Color Menu_BarText = SageWhite;          // Menubar button text
        public static System.Drawing.Color Menu_Text = SageBlack;              // Popup menu text
        public static System.Drawing.Color Menu_TextDisabled = SageDisableGrey;  // Popup menu disabled text
        public static System.Drawing.Color Menu_TextHighlight = SageWhite;      // Popup menu highlighted text
        public static System.Drawing.Color Menu_Arrow = SageBlack;                   // Popup submenu arrow
        public static System.Drawing.Color Menu_ArrowHighlight = SageWhite;       // Popup submenu highlighted arrow
        public static System.Drawing.Color Menu_Image = SageWhite;               // Popup menu image bar
        public static System.Drawing.Color Menu_Checkmark = SageWhite;            // Popup menu checkmark
        public static System.Drawing.Color Menu_Button = SageWhite;                 // Button face face
        public static System.Drawing.Color Menu_Border = SageLightGrey;                 // Menubar, toolbar and client area border

        public static System.Drawing.Color Toolbar_Background = SageWhite;          // Toolbar background
        public static System.Drawing.Color Toolbar_Text = SageBlack;                        // Toolbar text
        public static System.Drawing.Color Toolbar_Highlight = SageHoverBlue;           // Toolbar highlight
        public static System.Drawing.Color Toolbar_Pressed = SagePressedBlue;              // Toolbar pressed

        public static System.Drawing.Color Statusbar_Background = SageDarkGrey;          // Statusbar background
        public static System.Drawing.Color Statusbar_Text = SageLightGrey;                // Statusbar text
        public static System.Drawing.Color Statusbar_ButBorder = System.Drawing.Color.FromArgb(122, 123, 125);     // Statusbar panel button border
        public static System.Drawing.Color Statusbar_Highlight = System.Drawing.Color.FromArgb(95, 97, 100);     // Statusbar button highlight
        public static System.Drawing.Color Statusbar_Pressed = System.Drawing.Color.FromArgb(122, 123, 125);         // Statusbar button pressed

        public static System.Drawing.Color LinkColor = System.Drawing.Color.FromArgb(37, 91, 199);
        public static System.Drawing.Color HeaderLinkColor = SageBlack;
        public static System.Drawing.Color ActiveLinkColor = SageBlue;

        public static System.Drawing.Color TaskIconSelected = SageActionBlue;
        public static System.Drawing.Color ModuleButtonSelected = SageActionBlue;
        public static System.Drawing.Color ModuleButtonHighlight = SageHoverBlue;
        public static System.Drawing.Color ModuleButtonPressed = SagePressedBlue;
        public static System.Drawing.Color New_DataGridView_GridColor = SageLightGrey;		// Grid lines color
        public static System.Drawing.Color New_DataGridView_HeaderColor = SageWhite;		// Header background color
        public static System.Drawing.Color New_DataGridView_BackColor = SageWhite;
        public static System.Drawing.Color New_DataGridView_ForeColor = SageBlack;
        public static System.Drawing.Color New_DataGridView_RegularLineBackColor = SageSilverGrey;
        public static System.Drawing.Color New_DataGridView_RegularLineForeColor = SageBlack;
        public static System.Drawing.Color New_DataGridView_AlternateLineBackColor = SageWhite;
        public static System.Drawing.Color New_DataGridView_AlternateLineForeColor = SageBlack;
        public static System.Drawing.Color New_DataGridView_SelectedLineBackColor = SageHoverBlue;
        public static System.Drawing.Color New_DataGridView_SelectedLineForeColor = SageBlack;

        public static System.Drawing.Color TaskIcon_FontColor = SageBlack;
        public static System.Drawing.Color NavBar_FontColor = SageBlack;
        public static System.Drawing.Color NavMenuItem_BGColor = SageLightGrey;
        public static System.Drawing.Color NavMenuItem_Highlight = SageBlue;
        public static System.Drawing.Color NavButton_Selected = SageSilverGrey;
        public static System.Drawing.Color HWContentArea_BGColor = SageSilverGrey;

        public static System.Drawing.Color TabCtrl_Border = SageLightGrey;
        public static System.Drawing.Color TabCtrl_ForeColor = SageBlack;
        public static System.Drawing.Color TabCtrl_Hover = System.Drawing.Color.FromArgb(230, 231, 228);
        public static System.Drawing.Color TabCtrl_PageColor = SageSilverGrey;
        public static System.Drawing.Color TabCtrl_HighlightColor = SageBlue;
        public static System.Drawing.Color InputCtrl_Background = SageSilverGrey;
        public static System.Drawing.Color InputCtrl_BackgroundDisabled = SageSilverGrey;
        public static System.Drawing.Color InputCtrl_Hover = SageLightGrey;
        public static System.Drawing.Color InputCtrl_Pressed = System.Drawing.Color.FromArgb(205, 205, 207);
        public static System.Drawing.Color InputCtrl_Border = System.Drawing.Color.FromArgb(154, 155, 156);
        public static System.Drawing.Color InputCtrl_BorderDisabled = System.Drawing.Color.FromArgb(236, 236, 236);
        public static System.Drawing.Color InputCtrl_Marker = System.Drawing.Color.FromArgb(65, 169, 64);
        public static System.Drawing.Color InputCtrl_Arrow = SageBlack;
        public static System.Drawing.Color InputCtrl_ArrowDisabled = SageDisableGrey;

        /// <summary>
        /// The four-argument FromArgb takes alpha first, so this border is partly transparent, at
        /// alpha 100 out of 255.
        /// </summary>
        public static System.Drawing.Color DLS_Panel_BorderColor = System.Drawing.Color.FromArgb(100, 230, 235, 237);
        public static System.Drawing.Color DLS_TextBox_BorderColor = System.Drawing.Color.FromArgb(102, 133, 146);
        /// <summary>
        /// The two-argument Font constructor also measures the size in points.
        /// </summary>
        public static System.Drawing.Font DLS_Button_Font = new System.Drawing.Font("Segoe UI Semibold", 12);
        public static System.Drawing.Color DLS_Button_Color = System.Drawing.Color.FromArgb(0, 129,93);

        public static System.Drawing.Color DLS_Table_HdrRow_Color = System.Drawing.Color.FromArgb(153, 173, 182);
        public static System.Drawing.Color DLS_Table_Border_Color = System.Drawing.Color.FromArgb(204, 214, 219);
        public static System.Drawing.Color DLS_Warning_Border_Color = System.Drawing.Color.FromArgb(233, 100, 0);
        public static System.Drawing.Color DLS_Info_Border_Color = System.Drawing.Color.FromArgb(0, 119, 200);
        public static System.Drawing.Color DLS_Error_Red_Color = System.Drawing.Color.FromArgb(199, 56, 79);
        public static System.Drawing.Color DLS_Warning_Back_Color = System.Drawing.Color.FromArgb(255, 249, 240);
        public static System.Drawing.Color DLS_Info_Back_Color = System.Drawing.Color.FromArgb(240, 250, 252);
        public static System.Drawing.Color DLS_Error_Back_Color = System.Drawing.Color.FromArgb(255, 242, 240);
        public static System.Drawing.Color DLS_Info_Border_Color_Blue = System.Drawing.Color.FromArgb(0, 96, 167);
        public static System.Drawing.Color DLS_Error_Border_Color_Red = System.Drawing.Color.FromArgb(203, 55, 74);
        /// <summary>
        /// An int field cannot be overridden: GenerateTweakFile lists it under Others, and
        /// SetupUIConstantTweaking skips it when reading.
        /// </summary>
        public static int DLS_Table_Row_Height = 32;

    }
}
