// The message-box button choices the wizard passes are 068's (as in 018, which shows the boxes).
global using MessageBoxExButtons = Sage.Framework.EFT.MessageBoxExButtons;
