// The button sets of the message boxes: one copy of the enum, in 068 (Sage.Framework.EFT), as 018 names
// it; this part's files name it without that namespace.
global using MessageBoxExButtons = Sage.Framework.EFT.MessageBoxExButtons;
