// Writes Sage.Zenvato.UI.Properties.Resources.resources: the pictures of src/Properties/Resources.Designer.cs
// (the first commit has no .resx for it), each a plain picture drawn here from its name: a symbol in the
// name's colour (arrows, ticks, crosses, bells, envelopes, "i" and "!" marks, play/pause, a cloud ...), or a
// plain band or tile for headers, borders, backgrounds and previews; _2x/_3x ones twice/three times the size;
// "paperclip" is an icon. Build: mcs Resources.resources.csx -r:System.Drawing, run in this folder.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Resources;

static class Pictures
{
    static readonly string[] Names =
    {
        "Add_Tab_Button", "Back", "check mark", "check mark1", "Checkmark_small", "Cloud_Invitation_Checkmark",
        "CloudOnboarding_CompanyBorder", "CloudOnboarding_CompanyBorderActive", "CloudOnboarding_UserBorder_Complete",
        "CloudOnboarding_UserBorder_InComplete", "DividerLine", "Footer", "Forward", "Header", "HideShowButtonHover",
        "HideShowButtonNormal", "icon_advisor_notification", "icon_alert", "icon_auto_resize", "icon_bell", "icon_bell_2x",
        "icon_bell_3x", "icon_bell_notification", "icon_bell_notification_2x", "icon_bell_notification_3x", "icon_bell_wide",
        "icon_calendar", "icon_close", "icon_email", "icon_email_hover", "icon_email_pressed", "icon_email2", "icon_home",
        "icon_info_lg", "icon_info_sm", "icon-info-sm-white", "Icon_Information_Medium", "icon_logo_microsoft_excel",
        "icon_migrate", "icon_pause", "icon_pdf", "icon_play", "icon_print", "icon_reload", "icon_rows_10", "icon_rows_5",
        "icon_rows_max", "icon_sagedrive_migrate", "icon_sagedrive_notshared", "icon_sagedrive_paused",
        "icon_sagedrive_readonly", "icon_sagedrive_shared", "icon_setting", "icon_setting2", "icon_sync_downloading",
        "icon_tab_add", "icon_tab_add_2", "icon_warning", "Info_Icon", "Intro", "Mail", "Move_Down_Arrow", "Move_Up_Arrow",
        "orange_arrow", "Part_A", "Part_B", "Part_C", "Preview_Layout_3", "Preview_Layout_4", "Preview_Layout_Icon",
        "Preview3", "Preview6", "Print", "ProcessFlowBackground", "Refresh", "SageDriveActive", "SageDrivePaused",
        "SageGlobalLogo", "SimpleDownArrowBtn", "SimpleUpArrowBtn", "SlideInArrow", "SlideOutArrow", "Stop", "ui_chevron",
        "Workflow_panel_bgtile", "Workflow_panel_tab_close_no_bg", "Workflow_panel_tab_open_bgtile",
        "Workflow_panel_tab_open_no_bg", "Workflow_panel_x_close",
    };

    static bool Has(string name, params string[] words)
    {
        foreach (string w in words)
            if (name.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0) return true;
        return false;
    }

    static Size SizeOf(string n)
    {
        if (Has(n, "Header", "Footer")) return new Size(600, 50);
        if (Has(n, "DividerLine")) return new Size(400, 2);
        if (Has(n, "Border")) return new Size(240, 60);
        if (Has(n, "ProcessFlowBackground")) return new Size(640, 400);
        if (Has(n, "Intro", "Part_", "Preview")) return new Size(160, 120);
        if (Has(n, "SageGlobalLogo")) return new Size(96, 32);
        if (Has(n, "bgtile")) return new Size(8, 32);
        if (Has(n, "Workflow_panel_tab")) return new Size(16, 64);
        if (Has(n, "_wide")) return new Size(32, 16);
        int scale = Has(n, "_3x") ? 3 : Has(n, "_2x") ? 2 : 1;
        int side = Has(n, "_lg", "Medium", "Cloud_Invitation") ? 32 : 16;
        return new Size(side * scale, side * scale);
    }

    static Color ColourOf(string n)
    {
        if (Has(n, "warning", "alert", "Stop", "close", "pdf")) return Color.Firebrick;
        if (Has(n, "check", "excel", "Complete", "Active", "play")) return Color.ForestGreen;
        if (Has(n, "orange", "bell", "notification")) return Color.DarkOrange;
        if (Has(n, "white")) return Color.White;
        return Color.SteelBlue;
    }

    static void Draw(Graphics g, string n, Size s)
    {
        Color c = ColourOf(n);
        float w = s.Width, h = s.Height, u = Math.Min(w, h) / 16f;
        using (var pen = new Pen(c, Math.Max(1f, 1.5f * u)))
        using (var brush = new SolidBrush(c))
        {
            if (Has(n, "Header", "Footer", "DividerLine", "bgtile", "Background", "Workflow_panel_tab"))
                g.FillRectangle(brush, 0, 0, w, h);
            else if (Has(n, "Border", "Intro", "Part_", "Preview", "GlobalLogo"))
            {
                g.DrawRectangle(pen, 1, 1, w - 3, h - 3);
                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, h / 5f)))
                    g.DrawString(n.Replace('_', ' '), font, brush, new RectangleF(4, 4, w - 8, h - 8));
            }
            else if (Has(n, "check"))
                g.DrawLines(pen, new[] { new PointF(3 * u, 8 * u), new PointF(7 * u, 12 * u), new PointF(13 * u, 4 * u) });
            else if (Has(n, "close", "Stop", "x_close", "notshared"))
            { g.DrawLine(pen, 4 * u, 4 * u, 12 * u, 12 * u); g.DrawLine(pen, 12 * u, 4 * u, 4 * u, 12 * u); }
            else if (Has(n, "Back", "SlideIn", "Move_Up", "SimpleUp"))
                g.FillPolygon(brush, Has(n, "Up") ? new[] { new PointF(8 * u, 3 * u), new PointF(13 * u, 12 * u), new PointF(3 * u, 12 * u) }
                                                 : new[] { new PointF(3 * u, 8 * u), new PointF(12 * u, 3 * u), new PointF(12 * u, 13 * u) });
            else if (Has(n, "Forward", "SlideOut", "Down", "arrow", "chevron", "play", "migrate"))
                g.FillPolygon(brush, Has(n, "Down") ? new[] { new PointF(8 * u, 13 * u), new PointF(13 * u, 4 * u), new PointF(3 * u, 4 * u) }
                                                   : new[] { new PointF(13 * u, 8 * u), new PointF(4 * u, 3 * u), new PointF(4 * u, 13 * u) });
            else if (Has(n, "pause", "Paused"))
            { g.FillRectangle(brush, 4 * u, 3 * u, 3 * u, 10 * u); g.FillRectangle(brush, 9 * u, 3 * u, 3 * u, 10 * u); }
            else if (Has(n, "email", "Mail"))
            { g.DrawRectangle(pen, 2 * u, 4 * u, 12 * u, 8 * u); g.DrawLines(pen, new[] { new PointF(2 * u, 4 * u), new PointF(8 * u, 9 * u), new PointF(14 * u, 4 * u) }); }
            else if (Has(n, "bell"))
            { g.FillPie(brush, 3 * u, 2 * u, 10 * u, 16 * u, 180, 180); g.FillEllipse(brush, 7 * u, 11 * u, 2 * u, 3 * u); }
            else if (Has(n, "info", "Information", "warning", "alert", "advisor"))
            {
                g.DrawEllipse(pen, 1 * u, 1 * u, 14 * u, 14 * u);
                using (var font = new Font(FontFamily.GenericSansSerif, 8 * u, FontStyle.Bold, GraphicsUnit.Pixel))
                    g.DrawString(Has(n, "info", "Information") ? "i" : "!", font, brush, 5.5f * u, 3 * u);
            }
            else if (Has(n, "reload", "Refresh", "sync", "auto_resize"))
                g.DrawArc(pen, 3 * u, 3 * u, 10 * u, 10 * u, 0, 300);
            else if (Has(n, "add"))
            { g.DrawLine(pen, 8 * u, 3 * u, 8 * u, 13 * u); g.DrawLine(pen, 3 * u, 8 * u, 13 * u, 8 * u); }
            else if (Has(n, "rows", "calendar", "print", "pdf", "excel", "setting", "home", "readonly", "shared", "SageDrive"))
            {
                g.DrawRectangle(pen, 2 * u, 2 * u, 12 * u, 12 * u);
                for (float y = 5 * u; y < 13 * u; y += 3 * u) g.DrawLine(pen, 4 * u, y, 12 * u, y);
            }
            else
                g.FillEllipse(brush, 2 * u, 2 * u, 12 * u, 12 * u);
        }
    }

    static Bitmap Picture(string name)
    {
        Size s = SizeOf(name);
        var bitmap = new Bitmap(s.Width, s.Height);
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Color.Transparent);
            Draw(g, name, s);
        }
        return bitmap;
    }

    static void Main()
    {
        using (var writer = new ResourceWriter("Sage.Zenvato.UI.Properties.Resources.resources"))
        {
            foreach (string name in Names)
                writer.AddResource(name, Picture(name));
            var clip = new MemoryStream();
            Icon.FromHandle(Picture("paperclip").GetHicon()).Save(clip);
            writer.AddResource("paperclip", new Icon(new MemoryStream(clip.ToArray())));
        }
    }
}
