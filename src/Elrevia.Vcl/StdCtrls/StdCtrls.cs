/*
 * Declares TEditCharCase, with three case modes for edit controls: ecNormal (0), ecUpperCase (1)
 * and ecLowerCase (2).
 */
using System.Windows.Forms;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Windows;
namespace Elrevia.Vcl.StdCtrls {
    using WndProc = System.Windows.Forms.Message;

    public enum TEditCharCase : byte { ecNormal, ecUpperCase, ecLowerCase };
}
