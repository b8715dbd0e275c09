global using MessageBoxExButtons = Sage.Framework.EFT.MessageBoxExButtons;
