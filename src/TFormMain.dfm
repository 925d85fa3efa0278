object FormMain: TFormMain
  Left = 200
  Top = 120
  Caption = 'Test CurveFit'
  ClientHeight = 420
  ClientWidth = 560
  Font.Height = -11
  Font.Name = 'MS Sans Serif'
  OldCreateOrder = False
  Position = poDesigned
  OnShow = FormShow
  PixelsPerInch = 96
  TextHeight = 13
  object lblDataSet: TLabel
    Left = 8
    Top = 12
    Width = 42
    Height = 13
    Caption = 'Data set'
  end
  object lblNumTerms: TLabel
    Left = 8
    Top = 40
    Width = 29
    Height = 13
    Caption = 'Terms'
  end
  object lblTestNo: TLabel
    Left = 8
    Top = 68
    Width = 51
    Height = 13
    Caption = 'Fit method'
  end
  object eDataSet: TEdit
    Left = 72
    Top = 8
    Width = 41
    Height = 21
    Text = '1'
  end
  object udDataSet: TUpDown
    Left = 113
    Top = 8
    Width = 16
    Height = 21
    Associate = eDataSet
    Min = 1
    Max = 10
    Position = 1
    OnClick = udDataSetClick
  end
  object eNumTerms: TEdit
    Left = 72
    Top = 36
    Width = 41
    Height = 21
    Text = '3'
  end
  object udNumTerms: TUpDown
    Left = 113
    Top = 36
    Width = 16
    Height = 21
    Associate = eNumTerms
    Min = 1
    Max = 16
    Position = 3
    OnClick = udNumTermsClick
  end
  object eTestNo: TEdit
    Left = 72
    Top = 64
    Width = 41
    Height = 21
    Text = '1'
  end
  object udTestNo: TUpDown
    Left = 113
    Top = 64
    Width = 16
    Height = 21
    Associate = eTestNo
    Min = 1
    Max = 2
    Position = 1
    OnClick = udTestNoClick
  end
  object MemoResults: TMemo
    Left = 144
    Top = 8
    Width = 408
    Height = 404
    Font.Height = -12
    Font.Name = 'Courier New'
    ParentFont = False
    ScrollBars = ssVertical
  end
  object btnClose: TButton
    Left = 8
    Top = 387
    Width = 75
    Height = 25
    Caption = 'Close'
    OnClick = btnCloseClick
  end
end
