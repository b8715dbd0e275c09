// 068 holds the one copy of MessageBoxExButtons, which this part names with the message boxes of 018 (as 078 does).
global using MessageBoxExButtons = Sage.Framework.EFT.MessageBoxExButtons;
