# Rebuilds Resources.resx (the strings of Properties/Resources.Designer.cs, whose resx was absent) from the
# texts the Designer file lists in its comments ("Looks up a localized string similar to ...").
# Run: python3 Resources.resx.py > Resources.resx
import re, html
from xml.sax.saxutils import escape
src = open('../src/Properties/Resources.Designer.cs', encoding='utf-8-sig').read()
entries = []
for m in re.finditer(r'Looks up a localized string similar to (.*?)\n\s*/// </summary>\s*\n\s*internal static string (\w+)', src, re.S):
    text = '\n'.join(re.sub(r'^\s*///\s?', '', l) for l in m.group(1).split('\n'))
    if text.endswith('.'):
        text = text[:-1]
    text = html.unescape(text)
    # The Designer file cut the longest texts short; the cut-off mark is not part of the text.
    text = text.replace(' [rest of string was truncated]";', '')
    entries.append((m.group(2), text))
print('<?xml version="1.0" encoding="utf-8"?>\n<root>')
print('  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>')
print('  <resheader name="version"><value>2.0</value></resheader>')
print('  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>')
print('  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>')
for name, text in entries:
    print('  <data name="%s" xml:space="preserve"><value>%s</value></data>' % (name, escape(text)))
print('</root>')
