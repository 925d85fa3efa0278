/*
 * Names themed drawing targets as byte enums: TThemedElement picks a control family, and each of
 * the other 24 enums lists that family's parts and states. Every family enum puts DontCare at 0
 * and Root at 1, then numbers its members from 2 without gaps. Members that differ only in state
 * sit in fixed-size runs with a fixed state order, so a value is the run's first value plus the
 * state's position; inserting or reordering a member shifts every later value in that enum.
 */
namespace Elrevia.Vcl.Themes
{
    /// <summary>
    /// Push buttons take five states from 2 to 6. Radio buttons take two runs of four (unchecked,
    /// checked) from 7, and check boxes take three (unchecked, checked, mixed) from 15, each run
    /// ordered Normal, Hot, Pressed, Disabled. For example tbCheckBoxMixedHot = 15 + 2 × 4 + 1 =
    /// 24. The group box and user button follow at 27 to 29.
    /// </summary>
    public enum TThemedButton : byte
    {
        tbButtonDontCare = 0,
        tbButtonRoot = 1,
        tbPushButtonNormal = 2,
        tbPushButtonHot = 3,
        tbPushButtonPressed = 4,
        tbPushButtonDisabled = 5,
        tbPushButtonDefaulted = 6,
        tbRadioButtonUncheckedNormal = 7,
        tbRadioButtonUncheckedHot = 8,
        tbRadioButtonUncheckedPressed = 9,
        tbRadioButtonUncheckedDisabled = 10,
        tbRadioButtonCheckedNormal = 11,
        tbRadioButtonCheckedHot = 12,
        tbRadioButtonCheckedPressed = 13,
        tbRadioButtonCheckedDisabled = 14,
        tbCheckBoxUncheckedNormal = 15,
        tbCheckBoxUncheckedHot = 16,
        tbCheckBoxUncheckedPressed = 17,
        tbCheckBoxUncheckedDisabled = 18,
        tbCheckBoxCheckedNormal = 19,
        tbCheckBoxCheckedHot = 20,
        tbCheckBoxCheckedPressed = 21,
        tbCheckBoxCheckedDisabled = 22,
        tbCheckBoxMixedNormal = 23,
        tbCheckBoxMixedHot = 24,
        tbCheckBoxMixedPressed = 25,
        tbCheckBoxMixedDisabled = 26,
        tbGroupBoxNormal = 27,
        tbGroupBoxDisabled = 28,
        tbUserButton = 29
    }

    /// <summary>
    /// Has a single part, tcTimeNormal at 2, after the DontCare and Root slots.
    /// </summary>
    public enum TThemedClock : byte
    {
        tcClockDontCare = 0,
        tcClockRoot = 1,
        tcTimeNormal = 2
    }

    /// <summary>
    /// Only the drop-down button has parts: a run of Normal, Hot, Pressed, Disabled from 2 to 5.
    /// </summary>
    public enum TThemedComboBox : byte
    {
        tcComboBoxDontCare = 0,
        tcComboBoxRoot = 1,
        tcDropDownButtonNormal = 2,
        tcDropDownButtonHot = 3,
        tcDropDownButtonPressed = 4,
        tcDropDownButtonDisabled = 5
    }

    /// <summary>
    /// Text states run from 2 to 8 (Normal, Hot, Selected, Disabled, Focused, ReadOnly, Assist);
    /// the caret is a separate part at 9, not a text state.
    /// </summary>
    public enum TThemedEdit : byte
    {
        teEditDontCare = 0,
        teEditRoot = 1,
        teEditTextNormal = 2,
        teEditTextHot = 3,
        teEditTextSelected = 4,
        teEditTextDisabled = 5,
        teEditTextFocused = 6,
        teEditTextReadOnly = 7,
        teEditTextAssist = 8,
        teEditCaret = 9
    }

    /// <summary>
    /// Has 24 members from 0 to 23, one for each family enum in this namespace, named after it and
    /// in the order those enums are declared, so teScrollBar = 11 goes with TThemedScrollBar.
    /// Unlike the family enums, it has no DontCare or Root slot.
    /// </summary>
    public enum TThemedElement : byte
    {
        teButton = 0,
        teClock = 1,
        teComboBox = 2,
        teEdit = 3,
        teExplorerBar = 4,
        teHeader = 5,
        teListView = 6,
        teMenu = 7,
        tePage = 8,
        teProgress = 9,
        teRebar = 10,
        teScrollBar = 11,
        teSpin = 12,
        teStartPanel = 13,
        teStatus = 14,
        teTab = 15,
        teTaskBand = 16,
        teTaskBar = 17,
        teToolBar = 18,
        teToolTip = 19,
        teTrackBar = 20,
        teTrayNotify = 21,
        teTreeview = 22,
        teWindow = 23
    }

    /// <summary>
    /// Runs of Normal, Hot, Pressed start at 2 (header background), 5 (header close), 8 (header
    /// pin), 11 (selected pin) and 14 (IEBarMenu). The normal group's block, which covers
    /// background 17, collapse run 18, expand run 21 and head 24, repeats 8 higher for the special
    /// group, so tebSpecialGroupExpandHot = 22 + 8 = 30.
    /// </summary>
    public enum TThemedExplorerBar : byte
    {
        tebExplorerBarDontCare = 0,
        tebExplorerBarRoot = 1,
        tebHeaderBackgroundNormal = 2,
        tebHeaderBackgroundHot = 3,
        tebHeaderBackgroundPressed = 4,
        tebHeaderCloseNormal = 5,
        tebHeaderCloseHot = 6,
        tebHeaderClosePressed = 7,
        tebHeaderPinNormal = 8,
        tebHeaderPinHot = 9,
        tebHeaderPinPressed = 10,
        tebHeaderPinSelectedNormal = 11,
        tebHeaderPinSelectedHot = 12,
        tebHeaderPinSelectedPressed = 13,
        tebIEBarMenuNormal = 14,
        tebIEBarMenuHot = 15,
        tebIEBarMenuPressed = 16,
        tebNormalGroupBackground = 17,
        tebNormalGroupCollapseNormal = 18,
        tebNormalGroupCollapseHot = 19,
        tebNormalGroupCollapsePressed = 20,
        tebNormalGroupExpandNormal = 21,
        tebNormalGroupExpandHot = 22,
        tebNormalGroupExpandPressed = 23,
        tebNormalGroupHead = 24,
        tebSpecialGroupBackground = 25,
        tebSpecialGroupCollapseSpecial = 26,
        tebSpecialGroupCollapseHot = 27,
        tebSpecialGroupCollapsePressed = 28,
        tebSpecialGroupExpandSpecial = 29,
        tebSpecialGroupExpandHot = 30,
        tebSpecialGroupExpandPressed = 31,
        tebSpecialGroupHead = 32
    }

    /// <summary>
    /// Header items take three runs of Normal, Hot, Pressed: plain items from 2, left from 5 and
    /// right from 8; the up and down sort arrows are 11 and 12.
    /// </summary>
    public enum TThemedHeader : byte
    {
        thHeaderDontCare = 0,
        thHeaderRoot = 1,
        thHeaderItemNormal = 2,
        thHeaderItemHot = 3,
        thHeaderItemPressed = 4,
        thHeaderItemLeftNormal = 5,
        thHeaderItemLeftHot = 6,
        thHeaderItemLeftPressed = 7,
        thHeaderItemRightNormal = 8,
        thHeaderItemRightHot = 9,
        thHeaderItemRightPressed = 10,
        thHeaderSortArrowSortedUp = 11,
        thHeaderSortArrowSortedDown = 12
    }

    /// <summary>
    /// Item states run from 2 to 6 (Normal, Hot, Selected, Disabled, SelectedNotFocus); group,
    /// detail, sort detail and empty text are single values from 7 to 10.
    /// </summary>
    public enum TThemedListview : byte
    {
        tlListviewDontCare = 0,
        tlListviewRoot = 1,
        tlListItemNormal = 2,
        tlListItemHot = 3,
        tlListItemSelected = 4,
        tlListItemDisabled = 5,
        tlListItemSelectedNotFocus = 6,
        tlListGroup = 7,
        tlListDetail = 8,
        tlListSortDetail = 9,
        tlEmptyText = 10
    }

    /// <summary>
    /// Values 2 to 9 are single parts with no state runs.
    /// </summary>
    public enum TThemedMenu : byte
    {
        tmMenuDontCare = 0,
        tmMenuRoot = 1,
        tmMenuItemNormal = 2,
        tmMenuItemSelected = 3,
        tmMenuItemDemoted = 4,
        tmMenuDropDown = 5,
        tmMenuBarItem = 6,
        tmMenuBarDropDown = 7,
        tmChevron = 8,
        tmSeparator = 9
    }

    /// <summary>
    /// Four runs of Normal, Hot, Pressed, Disabled (up, down, horizontal up, horizontal down) start
    /// at 2, 6, 10 and 14, so tpDownHorzPressed = 2 + 4 × 3 + 2 = 16; TThemedSpin uses the same
    /// layout.
    /// </summary>
    public enum TThemedPage : byte
    {
        tpPageDontCare = 0,
        tpPageRoot = 1,
        tpUpNormal = 2,
        tpUpHot = 3,
        tpUpPressed = 4,
        tpUpDisabled = 5,
        tpDownNormal = 6,
        tpDownHot = 7,
        tpDownPressed = 8,
        tpDownDisabled = 9,
        tpUpHorzNormal = 10,
        tpUpHorzHot = 11,
        tpUpHorzPressed = 12,
        tpUpHorzDisabled = 13,
        tpDownHorzNormal = 14,
        tpDownHorzHot = 15,
        tpDownHorzPressed = 16,
        tpDownHorzDisabled = 17
    }

    /// <summary>
    /// Bar and chunk each have a horizontal value with the vertical one right after it: bar 2 and
    /// 3, chunk 4 and 5.
    /// </summary>
    public enum TThemedProgress : byte
    {
        tpProgressDontCare = 0,
        tpProgressRoot = 1,
        tpBar = 2,
        tpBarVert = 3,
        tpChunk = 4,
        tpChunkVert = 5
    }

    /// <summary>
    /// After grippers at 2 and 3, the band has six states from 4 to 9 (Normal, Hot, Pressed,
    /// Disabled, Checked, HotChecked). The chevron and the vertical chevron each take a run of
    /// Normal, Hot, Pressed, Disabled, from 10 and from 14.
    /// </summary>
    public enum TThemedRebar : byte
    {
        trRebarDontCare = 0,
        trRebarRoot = 1,
        trGripper = 2,
        trGripperVert = 3,
        trBandNormal = 4,
        trBandHot = 5,
        trBandPressed = 6,
        trBandDisabled = 7,
        trBandChecked = 8,
        trBandHotChecked = 9,
        trChevronNormal = 10,
        trChevronHot = 11,
        trChevronPressed = 12,
        trChevronDisabled = 13,
        trChevronVertNormal = 14,
        trChevronVertHot = 15,
        trChevronVertPressed = 16,
        trChevronVertDisabled = 17
    }

    /// <summary>
    /// Arrow buttons fill 2 to 17 as four direction runs (up, down, left, right) of Normal, Hot,
    /// Pressed, Disabled, so tsArrowBtnLeftPressed = 2 + 4 × 2 + 2 = 12. Four-state runs continue
    /// for thumbs (18, 22), lower and upper tracks (26 to 41) and grippers (42, 46); the size-box
    /// alignments end the list at 50 and 51.
    /// </summary>
    public enum TThemedScrollBar : byte
    {
        tsScrollBarDontCare = 0,
        tsScrollBarRoot = 1,
        tsArrowBtnUpNormal = 2,
        tsArrowBtnUpHot = 3,
        tsArrowBtnUpPressed = 4,
        tsArrowBtnUpDisabled = 5,
        tsArrowBtnDownNormal = 6,
        tsArrowBtnDownHot = 7,
        tsArrowBtnDownPressed = 8,
        tsArrowBtnDownDisabled = 9,
        tsArrowBtnLeftNormal = 10,
        tsArrowBtnLeftHot = 11,
        tsArrowBtnLeftPressed = 12,
        tsArrowBtnLeftDisabled = 13,
        tsArrowBtnRightNormal = 14,
        tsArrowBtnRightHot = 15,
        tsArrowBtnRightPressed = 16,
        tsArrowBtnRightDisabled = 17,
        tsThumbBtnHorzNormal = 18,
        tsThumbBtnHorzHot = 19,
        tsThumbBtnHorzPressed = 20,
        tsThumbBtnHorzDisabled = 21,
        tsThumbBtnVertNormal = 22,
        tsThumbBtnVertHot = 23,
        tsThumbBtnVertPressed = 24,
        tsThumbBtnVertDisabled = 25,
        tsLowerTrackHorzNormal = 26,
        tsLowerTrackHorzHot = 27,
        tsLowerTrackHorzPressed = 28,
        tsLowerTrackHorzDisabled = 29,
        tsUpperTrackHorzNormal = 30,
        tsUpperTrackHorzHot = 31,
        tsUpperTrackHorzPressed = 32,
        tsUpperTrackHorzDisabled = 33,
        tsLowerTrackVertNormal = 34,
        tsLowerTrackVertHot = 35,
        tsLowerTrackVertPressed = 36,
        tsLowerTrackVertDisabled = 37,
        tsUpperTrackVertNormal = 38,
        tsUpperTrackVertHot = 39,
        tsUpperTrackVertPressed = 40,
        tsUpperTrackVertDisabled = 41,
        tsGripperHorzNormal = 42,
        tsGripperHorzHot = 43,
        tsGripperHorzPressed = 44,
        tsGripperHorzDisabled = 45,
        tsGripperVertNormal = 46,
        tsGripperVertHot = 47,
        tsGripperVertPressed = 48,
        tsGripperVertDisabled = 49,
        tsSizeBoxRightAlign = 50,
        tsSizeBoxLeftAlign = 51
    }

    /// <summary>
    /// Matches TThemedPage value for value: four-state runs for up, down, horizontal up and
    /// horizontal down from 2, 6, 10 and 14.
    /// </summary>
    public enum TThemedSpin : byte
    {
        tsSpinDontCare = 0,
        tsSpinRoot = 1,
        tsUpNormal = 2,
        tsUpHot = 3,
        tsUpPressed = 4,
        tsUpDisabled = 5,
        tsDownNormal = 6,
        tsDownHot = 7,
        tsDownPressed = 8,
        tsDownDisabled = 9,
        tsUpHorzNormal = 10,
        tsUpHorzHot = 11,
        tsUpHorzPressed = 12,
        tsUpHorzDisabled = 13,
        tsDownHorzNormal = 14,
        tsDownHorzHot = 15,
        tsDownHorzPressed = 16,
        tsDownHorzDisabled = 17
    }

    /// <summary>
    /// Mostly single parts from 2 to 16; only the more-programs arrow (4 to 6) and the log-off
    /// buttons (12 to 14) have Normal, Hot, Pressed runs.
    /// </summary>
    public enum TThemedStartPanel : byte
    {
        tspStartPanelDontCare = 0,
        tspStartPanelRoot = 1,
        tspUserPane = 2,
        tspMorePrograms = 3,
        tspMoreProgramsArrowNormal = 4,
        tspMoreProgramsArrowHot = 5,
        tspMoreProgramsArrowPressed = 6,
        tspProgList = 7,
        tspProgListSeparator = 8,
        tspPlacesList = 9,
        tspPlacesListSeparator = 10,
        tspLogOff = 11,
        tspLogOffButtonsNormal = 12,
        tspLogOffButtonsHot = 13,
        tspLogOffButtonsPressed = 14,
        tspUserPicture = 15,
        tspPreview = 16
    }

    /// <summary>
    /// Three single parts: pane 2, gripper pane 3 and gripper 4.
    /// </summary>
    public enum TThemedStatus : byte
    {
        tsStatusDontCare = 0,
        tsStatusRoot = 1,
        tsPane = 2,
        tsGripperPane = 3,
        tsGripper = 4
    }

    /// <summary>
    /// Item runs use five states (Normal, Hot, Selected, Disabled, Focused) for the plain,
    /// left-edge, right-edge and both-edge variants from 2; top-tab items repeat them from 22. So
    /// ttTopTabItemRightEdgeDisabled = 22 + 5 × 2 + 3 = 35. Pane and body are 42 and 43.
    /// </summary>
    public enum TThemedTab : byte
    {
        ttTabDontCare = 0,
        ttTabRoot = 1,
        ttTabItemNormal = 2,
        ttTabItemHot = 3,
        ttTabItemSelected = 4,
        ttTabItemDisabled = 5,
        ttTabItemFocused = 6,
        ttTabItemLeftEdgeNormal = 7,
        ttTabItemLeftEdgeHot = 8,
        ttTabItemLeftEdgeSelected = 9,
        ttTabItemLeftEdgeDisabled = 10,
        ttTabItemLeftEdgeFocused = 11,
        ttTabItemRightEdgeNormal = 12,
        ttTabItemRightEdgeHot = 13,
        ttTabItemRightEdgeSelected = 14,
        ttTabItemRightEdgeDisabled = 15,
        ttTabItemRightEdgeFocused = 16,
        ttTabItemBothEdgeNormal = 17,
        ttTabItemBothEdgeHot = 18,
        ttTabItemBothEdgeSelected = 19,
        ttTabItemBothEdgeDisabled = 20,
        ttTabItemBothEdgeFocused = 21,
        ttTopTabItemNormal = 22,
        ttTopTabItemHot = 23,
        ttTopTabItemSelected = 24,
        ttTopTabItemDisabled = 25,
        ttTopTabItemFocused = 26,
        ttTopTabItemLeftEdgeNormal = 27,
        ttTopTabItemLeftEdgeHot = 28,
        ttTopTabItemLeftEdgeSelected = 29,
        ttTopTabItemLeftEdgeDisabled = 30,
        ttTopTabItemLeftEdgeFocused = 31,
        ttTopTabItemRightEdgeNormal = 32,
        ttTopTabItemRightEdgeHot = 33,
        ttTopTabItemRightEdgeSelected = 34,
        ttTopTabItemRightEdgeDisabled = 35,
        ttTopTabItemRightEdgeFocused = 36,
        ttTopTabItemBothEdgeNormal = 37,
        ttTopTabItemBothEdgeHot = 38,
        ttTopTabItemBothEdgeSelected = 39,
        ttTopTabItemBothEdgeDisabled = 40,
        ttTopTabItemBothEdgeFocused = 41,
        ttPane = 42,
        ttBody = 43
    }

    /// <summary>
    /// Three single parts, at 2, 3 and 4.
    /// </summary>
    public enum TThemedTaskBand : byte
    {
        ttbTaskBandDontCare = 0,
        ttbTaskBandRoot = 1,
        ttbGroupCount = 2,
        ttbFlashButton = 3,
        ttpFlashButtonGroupMenu = 4
    }

    /// <summary>
    /// One part, ttbTimeNormal at 2.
    /// </summary>
    public enum TThemedTaskBar : byte
    {
        ttTaskBarDontCare = 0,
        ttTaskBarRoot = 1,
        ttbTimeNormal = 2
    }

    /// <summary>
    /// Six parts each take six states (Normal, Hot, Pressed, Disabled, Checked, CheckedHot): button
    /// from 2, drop-down 8, split 14, split drop-down 20, separator 26 and vertical separator 32.
    /// So ttbSeparatorChecked = 2 + 6 × 4 + 4 = 30.
    /// </summary>
    public enum TThemedToolBar : byte
    {
        ttbToolBarDontCare = 0,
        ttbToolBarRoot = 1,
        ttbButtonNormal = 2,
        ttbButtonHot = 3,
        ttbButtonPressed = 4,
        ttbButtonDisabled = 5,
        ttbButtonChecked = 6,
        ttbButtonCheckedHot = 7,
        ttbDropDownButtonNormal = 8,
        ttbDropDownButtonHot = 9,
        ttbDropDownButtonPressed = 10,
        ttbDropDownButtonDisabled = 11,
        ttbDropDownButtonChecked = 12,
        ttbDropDownButtonCheckedHot = 13,
        ttbSplitButtonNormal = 14,
        ttbSplitButtonHot = 15,
        ttbSplitButtonPressed = 16,
        ttbSplitButtonDisabled = 17,
        ttbSplitButtonChecked = 18,
        ttbSplitButtonCheckedHot = 19,
        ttbSplitButtonDropDownNormal = 20,
        ttbSplitButtonDropDownHot = 21,
        ttbSplitButtonDropDownPressed = 22,
        ttbSplitButtonDropDownDisabled = 23,
        ttbSplitButtonDropDownChecked = 24,
        ttbSplitButtonDropDownCheckedHot = 25,
        ttbSeparatorNormal = 26,
        ttbSeparatorHot = 27,
        ttbSeparatorPressed = 28,
        ttbSeparatorDisabled = 29,
        ttbSeparatorChecked = 30,
        ttbSeparatorCheckedHot = 31,
        ttbSeparatorVertNormal = 32,
        ttbSeparatorVertHot = 33,
        ttbSeparatorVertPressed = 34,
        ttbSeparatorVertDisabled = 35,
        ttbSeparatorVertChecked = 36,
        ttbSeparatorVertCheckedHot = 37
    }

    /// <summary>
    /// Standard and Baloon tips each take four values (Normal, Link, TitleNormal, TitleLink), from
    /// 2 and from 6; the close button runs Normal, Hot, Pressed from 10.
    /// </summary>
    public enum TThemedToolTip : byte
    {
        tttToolTipDontCare = 0,
        tttToolTipRoot = 1,
        tttStandardNormal = 2,
        tttStandardLink = 3,
        tttStandardTitleNormal = 4,
        tttStandardTitleLink = 5,
        tttBaloonNormal = 6,
        tttBaloonLink = 7,
        tttBaloonTitleNormal = 8,
        tttBaloonTitleLink = 9,
        tttCloseNormal = 10,
        tttCloseHot = 11,
        tttClosePressed = 12
    }

    /// <summary>
    /// The track and its vertical form are 2 and 3. Six thumb variants follow as five-state runs
    /// from 4, ordered Normal, Hot, Pressed, Focused, Disabled, which puts Focused before Disabled
    /// unlike TThemedTab. So ttbThumbRightFocused = 4 + 5 × 5 + 3 = 32. The tics are 34 and 35.
    /// </summary>
    public enum TThemedTrackBar : byte
    {
        ttbTrackBarDontCare = 0,
        ttbTrackBarRoot = 1,
        ttbTrack = 2,
        ttbTrackVert = 3,
        ttbThumbNormal = 4,
        ttbThumbHot = 5,
        ttbThumbPressed = 6,
        ttbThumbFocused = 7,
        ttbThumbDisabled = 8,
        ttbThumbBottomNormal = 9,
        ttbThumbBottomHot = 10,
        ttbThumbBottomPressed = 11,
        ttbThumbBottomFocused = 12,
        ttbThumbBottomDisabled = 13,
        ttbThumbTopNormal = 14,
        ttbThumbTopHot = 15,
        ttbThumbTopPressed = 16,
        ttbThumbTopFocused = 17,
        ttbThumbTopDisabled = 18,
        ttbThumbVertNormal = 19,
        ttbThumbVertHot = 20,
        ttbThumbVertPressed = 21,
        ttbThumbVertFocused = 22,
        ttbThumbVertDisabled = 23,
        ttbThumbLeftNormal = 24,
        ttbThumbLeftHot = 25,
        ttbThumbLeftPressed = 26,
        ttbThumbLeftFocused = 27,
        ttbThumbLeftDisabled = 28,
        ttbThumbRightNormal = 29,
        ttbThumbRightHot = 30,
        ttbThumbRightPressed = 31,
        ttbThumbRightFocused = 32,
        ttbThumbRightDisabled = 33,
        ttbThumbTics = 34,
        ttbThumbTicsVert = 35
    }

    /// <summary>
    /// Two single parts, at 2 and 3.
    /// </summary>
    public enum TThemedTrayNotify : byte
    {
        ttnTrayNotifyDontCare = 0,
        ttnTrayNotifyRoot = 1,
        ttnBackground = 2,
        ttnAnimBackground = 3
    }

    /// <summary>
    /// Item states 2 to 6 use TThemedListview's item order; the two glyphs and the branch are
    /// single parts at 7, 8 and 9.
    /// </summary>
    public enum TThemedTreeview : byte
    {
        ttTreeviewDontCare = 0,
        ttTreeviewRoot = 1,
        ttItemNormal = 2,
        ttItemHot = 3,
        ttItemSelected = 4,
        ttItemDisabled = 5,
        ttItemSelectedNotFocus = 6,
        ttGlyphClosed = 7,
        ttGlyphOpened = 8,
        ttBranch = 9
    }

    /// <summary>
    /// Six caption kinds take Active, Inactive, Disabled runs from 2 to 19, and six frames take
    /// Active, Inactive pairs from 20 to 31. Twelve buttons follow as four-state runs from 32 to
    /// 79, then scroll and thumb runs from 80 to 95; these runs name their third state Pushed. For
    /// example twMDICloseButtonHot = 32 + 4 × 7 + 1 = 61. Dialog is 96, and the sizing templates
    /// take 97 to 104.
    /// </summary>
    public enum TThemedWindow : byte
    {
        twWindowDontCare = 0,
        twWindowRoot = 1,
        twCaptionActive = 2,
        twCaptionInactive = 3,
        twCaptionDisabled = 4,
        twSmallCaptionActive = 5,
        twSmallCaptionInactive = 6,
        twSmallCaptionDisabled = 7,
        twMinCaptionActive = 8,
        twMinCaptionInactive = 9,
        twMinCaptionDisabled = 10,
        twSmallMinCaptionActive = 11,
        twSmallMinCaptionInactive = 12,
        twSmallMinCaptionDisabled = 13,
        twMaxCaptionActive = 14,
        twMaxCaptionInactive = 15,
        twMaxCaptionDisabled = 16,
        twSmallMaxCaptionActive = 17,
        twSmallMaxCaptionInactive = 18,
        twSmallMaxCaptionDisabled = 19,
        twFrameLeftActive = 20,
        twFrameLeftInactive = 21,
        twFrameRightActive = 22,
        twFrameRightInactive = 23,
        twFrameBottomActive = 24,
        twFrameBottomInactive = 25,
        twSmallFrameLeftActive = 26,
        twSmallFrameLeftInactive = 27,
        twSmallFrameRightActive = 28,
        twSmallFrameRightInactive = 29,
        twSmallFrameBottomActive = 30,
        twSmallFrameBottomInactive = 31,
        twSysButtonNormal = 32,
        twSysButtonHot = 33,
        twSysButtonPushed = 34,
        twSysButtonDisabled = 35,
        twMDISysButtonNormal = 36,
        twMDISysButtonHot = 37,
        twMDISysButtonPushed = 38,
        twMDISysButtonDisabled = 39,
        twMinButtonNormal = 40,
        twMinButtonHot = 41,
        twMinButtonPushed = 42,
        twMinButtonDisabled = 43,
        twMDIMinButtonNormal = 44,
        twMDIMinButtonHot = 45,
        twMDIMinButtonPushed = 46,
        twMDIMinButtonDisabled = 47,
        twMaxButtonNormal = 48,
        twMaxButtonHot = 49,
        twMaxButtonPushed = 50,
        twMaxButtonDisabled = 51,
        twCloseButtonNormal = 52,
        twCloseButtonHot = 53,
        twCloseButtonPushed = 54,
        twCloseButtonDisabled = 55,
        twSmallCloseButtonNormal = 56,
        twSmallCloseButtonHot = 57,
        twSmallCloseButtonPushed = 58,
        twSmallCloseButtonDisabled = 59,
        twMDICloseButtonNormal = 60,
        twMDICloseButtonHot = 61,
        twMDICloseButtonPushed = 62,
        twMDICloseButtonDisabled = 63,
        twRestoreButtonNormal = 64,
        twRestoreButtonHot = 65,
        twRestoreButtonPushed = 66,
        twRestoreButtonDisabled = 67,
        twMDIRestoreButtonNormal = 68,
        twMDIRestoreButtonHot = 69,
        twMDIRestoreButtonPushed = 70,
        twMDIRestoreButtonDisabled = 71,
        twHelpButtonNormal = 72,
        twHelpButtonHot = 73,
        twHelpButtonPushed = 74,
        twHelpButtonDisabled = 75,
        twMDIHelpButtonNormal = 76,
        twMDIHelpButtonHot = 77,
        twMDIHelpButtonPushed = 78,
        twMDIHelpButtonDisabled = 79,
        twHorzScrollNormal = 80,
        twHorzScrollHot = 81,
        twHorzScrollPushed = 82,
        twHorzScrollDisabled = 83,
        twHorzThumbNormal = 84,
        twHorzThumbHot = 85,
        twHorzThumbPushed = 86,
        twHorzThumbDisabled = 87,
        twVertScrollNormal = 88,
        twVertScrollHot = 89,
        twVertScrollPushed = 90,
        twVertScrollDisabled = 91,
        twVertThumbNormal = 92,
        twVertThumbHot = 93,
        twVertThumbPushed = 94,
        twVertThumbDisabled = 95,
        twDialog = 96,
        twCaptionSizingTemplate = 97,
        twSmallCaptionSizingTemplate = 98,
        twFrameLeftSizingTemplate = 99,
        twSmallFrameLeftSizingTemplate = 100,
        twFrameRightSizingTemplate = 101,
        twSmallFrameRightSizingTemplate = 102,
        twFrameBottomSizingTemplate = 103,
        twSmallFrameBottomSizingTemplate = 104
    }
}
