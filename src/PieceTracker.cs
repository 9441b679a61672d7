/* This script is to be treated as an index stored in a GamePiece object.
 * Its only function is to hold a two short array as a reference to its
 * host GamePiece's location in the game Board. This script also recieves
 * GamePiece specific interactions such as mouse clicks and passes on
 * crucial commands to the GameManager itself. */

using UnityEngine;

public class PieceTracker : MonoBehaviour
{
    // Variable used to keep track of origin of drag
    private static int[] dragOrigin;
    /// <summary>
    /// Shared by every tracker because it is static. It is raised on a press with no booster
    /// selected, or by the free switch booster. OnMouseUp clears it, and so does OnMouseEnter once
    /// the pointer reaches another cell.
    /// </summary>
    public static bool isBeingDragged = false;
    public bool isStabilized;
    /// <summary>
    /// Only ArjunSwap touches this flag and EnemyMove in this class, and it only ever sets them to
    /// true.
    /// </summary>
    public static bool ArjunCharswitch = false;
    public static bool EnemyMove = false;
    // Reference to board to acess board size
    private Board _boardd;
    /// <summary>
    /// Raised just before the lollipop booster starts the SpecialFive coroutine on a SpecialFive
    /// piece; this class never lowers it.
    /// </summary>
    public static bool commingFromLollypop = false;
    /// <summary>
    /// True while a rocket booster is being applied; stoppowerMode lowers it through an Invoke one
    /// second after the rocket fires.
    /// </summary>
    public static  bool inpowerupmode = false;

    /// <summary>
    /// Holds the board coordinates used as gm.board[arrayRef[0], arrayRef[1]]. dragOrigin stores
    /// this array reference itself, not a copy, so the drag checks in OnMouseEnter compare trackers
    /// by array identity.
    /// </summary>
    [HideInInspector]
    public int[] arrayRef = new int[2];
    public int Counter = -100;


    /// <summary>
    /// Reads JMFUtils.gm again on every access, so it is not cached here.
    /// </summary>
    private static GameManager gm {
        get {
            return JMFUtils.gm;
        }
    }

    /// <summary>
    /// Performs a swap for code outside the mouse handlers. After the early-return check, it raises
    /// Switchfreely, asks GameManager to move the piece from charPos to targetPos, and then raises
    /// the two static flags.
    /// </summary>
    public void ArjunSwap(int[] charPos, int[] targetPos)
    {
        // charPos == targetPos compares array references, not coordinates. A swap happens only
        // between neighbouring boards.
        if (charPos == targetPos || !gm.iBoard(charPos).allNeighbourBoards.Contains(gm.iBoard(targetPos)))
            return;

        // Switchfreely is set before draggedFromHere runs, so the flag is already true while the
        // move is handled.
        ExtraPack.Switchfreely = true;
        gm.draggedFromHere(charPos, targetPos);
        ArjunCharswitch = true;
        EnemyMove = true;
    }
    
    void Start()
    {
    }
   
    /// <summary>
    /// Finishes a drag. When a drag that began on another cell enters this one, the move is made
    /// only if the two cells' boards are neighbours, and the drag ends either way. For example,
    /// from (2,3), entering (2,4) calls draggedFromHere((2,3),(2,4)) when they are neighbours,
    /// while entering (4,4) just cancels the drag.
    /// </summary>
    void OnMouseEnter()
    {
        // Each of these early returns leaves isBeingDragged as it was, so the drag can still
        // finish on a later enter once the guards pass.
        if (Board.IsShuffling)
            return;
        if (GameManager.gamePaused)
            return;
        if (!WinningConditions.obj.CanMakeMove())
            return;
        if (isBeingDragged)
            if (dragOrigin != arrayRef) {
                if (gm.iBoard(dragOrigin).allNeighbourBoards.Contains(gm.iBoard(arrayRef)))
                    gm.draggedFromHere(dragOrigin, arrayRef);
                // The flag is cleared whether or not the move happened, so sliding onto a cell
                // that isn't a neighbour drops the drag.
                isBeingDragged = false;
            }
    }

    /// <summary>
    /// Returns true only for rock, locked, shaded and frost panels. Any other type gives false, and
    /// so does null, because `is` is false on null.
    /// </summary>
    public bool IsBlockerPanel(PanelDefinition panelDefinition)
    {
        if (panelDefinition is RockPanel || panelDefinition is LockedPanel || panelDefinition is ShadedPanel
            || panelDefinition is FrostPanel)
            return true;
        return false;
    }

    public void doChocogridPower()
    {
    }

    private void AfterLollyPopAnim() {
    }

    /// <summary>
    /// Applies the selected booster to this cell. Each branch checks its enable flag and its stock
    /// slot in ExtraPack.powerPacks (0 lollipop, 1 magic ball, 2 and 3 rockets, 4 choco plus, 5
    /// free switch, 6 chocogrid, 7 colour changer). It then spends one, saves, and shows "+" once
    /// stock falls below 1. The early returns skip the selection reset and the PlayerPrefs save at
    /// the end.
    /// </summary>
    void makedelay()
    {

        if (Extrapack_btns.selectedPowerIs == StoreManager.LOLYPOP)
        {
            if (BoosterStrip.LolyPopEnabled && ExtraPack.powerPacks[0] > 0)
            {
                print("------- lolypop using");
                // Counts one use in slot 5 of objCollectList; that list is written to PlayerPrefs
                // at the end of this method.
                GSConfig.objCollectList[5] = GSConfig.objCollectList[5] + 1;
                BoosterStrip.obj.lolipopanim.SetActive(true);
                // Resets the animation object's scale and rotation, then places it at this piece
                // offset by (0,-2,-5).
                BoosterStrip.obj.lolipopanim.transform.localScale = Vector3.one * 100;
                BoosterStrip.obj.lolipopanim.transform.localRotation = Quaternion.Euler(Vector3.zero);
                BoosterStrip.obj.lolipopanim.transform.position = transform.position + new Vector3(0, -2, -5);

                // The second tween is delayed by 0.15 s, which is the first tween's length, so the
                // swing runs 0.15 s to x=340 and then 0.35 s to x=30, 0.5 s in all.
                iTween.RotateTo(BoosterStrip.obj.lolipopanim, iTween.Hash("x", 340, "time", 0.15, "easetype", iTween.EaseType.linear));
                iTween.RotateTo(BoosterStrip.obj.lolipopanim, iTween.Hash("x", 30, "time", 0.35, "delay", 0.15f, "easetype", iTween.EaseType.easeInBack));
                GamePiece piece = gm.board[arrayRef[0], arrayRef[1]].piece;
                BoardPanel panel = gm.board[arrayRef[0], arrayRef[1]].panel;
                PanelDefinition pd = panel.pnd;

                // A treasure is not destroyed here. It is counted and removed from the list for
                // its kind, and any treasure-tagged piece that isn't a TreasurePiece counts as a
                // second treasure.
                if (piece.thisPiece.tag == "treasure")
                {
                    if (piece.pd is TreasurePiece)
                    {
                        WinningConditions.obj.treasuresCollected++;
                        WinningConditions.obj.treasureList.Remove(piece);
                    }
                    else
                    {
                        WinningConditions.obj.secondtreasuresCollected++;
                        WinningConditions.obj.secondTreasureList.Remove(piece);
                    }
                    Invoke("AfterLollyPopAnim", 1f);
                }
                else
                {
                    // loc is a separate copy of the coordinates, passed next to arrayRef to the
                    // coroutine.
                    int[] loc = new int[2];
                    loc[0] = arrayRef[0];
                    loc[1] = arrayRef[1];

                    // A SpecialFive piece fires its own effect in "Normal" mode after 1.5 s. Any
                    // other piece is destroyed after 0.5 s and awards its scorePerCube.
                    if (gm.board[arrayRef[0], arrayRef[1]].pd is SpecialFive)
                    {
                        commingFromLollypop = true;
                        SpecialFive.mee.StartCoroutine(SpecialFive.mee.performSpecialFivePower_Footer(arrayRef, loc, gm.board[loc[0], loc[1]].piece,
                                                                                gm.board[arrayRef[0], arrayRef[1]].piece, .5f + 1.0f, gm.board[loc[0], loc[1]].piece.slotNum, "Normal"));


                    }
                    else
                    {
                        gm.destroyInTime(gm.board[arrayRef[0], arrayRef[1]], .5f, gm.board[arrayRef[0], arrayRef[1]].piece.pd.scorePerCube, true);
                    }

                }


                // Stock is spent before commonCodeForPowerUps refreshes the counts text, so the
                // text already shows the new count.
                ExtraPack.powerPacks[0] = ExtraPack.powerPacks[0] - 1;

                commonCodeForPowerUps();
                StoreManager.saveBoosterArray(ExtraPack.powerPacks);
                if (ExtraPack.powerPacks[0] < 1)
                {
                    ExtraPack.mee.specialPacks_txt[0].text = "+";
                }
            }
        }
        else if (Extrapack_btns.selectedPowerIs == StoreManager.MAGICBALL)
        {
            if (BoosterStrip.MagicStickEnabled && ExtraPack.powerPacks[1] > 0)
            {

                // On a blocker piece or a locked panel, the magic ball does nothing and keeps its
                // stock. Only the blocker case still reaches the selection reset at the end.
                if (!(gm.board[arrayRef[0], arrayRef[1]].pd is BlockerPiece))
                {
                    if (!(gm.board[arrayRef[0], arrayRef[1]].panel.pnd is LockedPanel))
                    {

                        print("slot number colr is " + gm.board[arrayRef[0], arrayRef[1]].piece.thisPiece);
                        GamePiece piece = gm.board[arrayRef[0], arrayRef[1]].piece;
                        // On a treasure, the UI is reset and the selection cleared in 0.5 s, then
                        // the method returns. No stock is spent, no use is counted and nothing is
                        // saved.
                        if (piece.thisPiece.tag == "treasure")
                        {
                            commonCodeForPowerUps();
                            Invoke("makedelay_power", .5f);
                            return;
                        }


                        // Slot 9 counts magic ball uses.
                        GSConfig.objCollectList[9] = GSConfig.objCollectList[9] + 1;
                        print("------- magicBall using");
                        int[] loc = new int[2];
                        loc[0] = arrayRef[0];
                        loc[1] = arrayRef[1];

                        // The tag picks the effect. h_gem fires "Hor", v_gem fires "Ver" and
                        // zpow_gem fires "Bomb"; Dallelix_char is force destroyed, specialFive
                        // blasts the whole board, and anything else fires "Normal".
                        if (gm.board[arrayRef[0], arrayRef[1]].piece.thisPiece.tag == "h_gem")
                        {
                            SpecialFive.mee.StartCoroutine(SpecialFive.mee.performSpecialFivePower_Footer(arrayRef, loc, gm.board[loc[0], loc[1]].piece,
                                                                                gm.board[arrayRef[0], arrayRef[1]].piece, .5f + 1.0f, gm.board[loc[0], loc[1]].piece.slotNum, "Hor"));
                        }
                        else if (gm.board[arrayRef[0], arrayRef[1]].piece.thisPiece.tag == "v_gem")
                        {
                            SpecialFive.mee.StartCoroutine(SpecialFive.mee.performSpecialFivePower_Footer(arrayRef, loc, gm.board[loc[0], loc[1]].piece,
                                                                                    gm.board[arrayRef[0], arrayRef[1]].piece, .5f + 1.0f, gm.board[loc[0], loc[1]].piece.slotNum, "Ver"));
                        }
                        else if (gm.board[arrayRef[0], arrayRef[1]].piece.thisPiece.tag == "zpow_gem")
                        {
                            SpecialFive.mee.StartCoroutine(SpecialFive.mee.performSpecialFivePower_Footer(arrayRef, loc, gm.board[loc[0], loc[1]].piece,
                                                                                    gm.board[arrayRef[0], arrayRef[1]].piece, .5f + 1.0f, gm.board[loc[0], loc[1]].piece.slotNum, "Bomb"));
                        }
                        else if (gm.board[arrayRef[0], arrayRef[1]].piece.thisPiece.tag == "Dallelix_char")
                        {
                            gm.board[arrayRef[0], arrayRef[1]].forceDestroyBox();
                        }
                        else if (gm.board[arrayRef[0], arrayRef[1]].piece.thisPiece.tag == "specialFive")
                        {
                            SpecialFive.mee.BlastFullBoard(arrayRef);

                        }
                        else
                            SpecialFive.mee.StartCoroutine(SpecialFive.mee.performSpecialFivePower_Footer(arrayRef, loc, gm.board[loc[0], loc[1]].piece,
                                                                                gm.board[arrayRef[0], arrayRef[1]].piece, .5f + 1.0f, gm.board[loc[0], loc[1]].piece.slotNum, "Normal"));

                        // The panel under the cell is hit after every one of these effects.
                        gm.board[arrayRef[0], arrayRef[1]].panelHit();


                        ExtraPack.powerPacks[1] = ExtraPack.powerPacks[1] - 1;
                        commonCodeForPowerUps();
                        StoreManager.saveBoosterArray(ExtraPack.powerPacks);
                        if (ExtraPack.powerPacks[1] < 1)
                            ExtraPack.mee.specialPacks_txt[1].text = "+";
                    }
                    else
                        return;
                }
            }
        }
        else if (Extrapack_btns.selectedPowerIs == StoreManager.ROCKET_H)
        {
            // Rocket branches neither call commonCodeForPowerUps nor count a use in
            // objCollectList; only the delayed makedelay_power at the end clears the selection.
            if (BoosterStrip.RocketHEnabled && ExtraPack.powerPacks[2] > 0)
            {

                inpowerupmode = true;
                // SpecialFive and bomb pieces are not force destroyed. Other pieces are, unless
                // powerOnpanel holds "rocketH_pwr_panel"; OnMouseDown sets it to "None" on each
                // press.
                if ((gm.board[arrayRef[0], arrayRef[1]].pd is SpecialFive) || (gm.board[arrayRef[0], arrayRef[1]].pd is BombPiece))
                {
                    print("dont destroy special five  >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
                }
                else
                {
                    if (Extrapack_btns.powerOnpanel != "rocketH_pwr_panel")
                    {
                        gm.board[arrayRef[0], arrayRef[1]].forceDestroyBox();
                        Extrapack_btns.powerOnpanel = "None";
                    }
                }
                // These type checks read pd again after the forceDestroyBox call above. A bomb
                // then fires doBombPower with argument 1, a vertical piece fires its vertical
                // power, and the horizontal power always runs from this cell.
                if (gm.board[arrayRef[0], arrayRef[1]].pd is BombPiece)
                {
                    BombPiece.mee.doBombPower(arrayRef, 1);
                }
                if (gm.board[arrayRef[0], arrayRef[1]].pd is VerticalPiece)
                {
                    VerticalPiece.mee.doVerticalPower(arrayRef);
                }
                print("goin gto delete " + gm.board[arrayRef[0], arrayRef[1]].pd);
                HorizontalPiece.mee.doHorizontalPower(arrayRef);


                ExtraPack.powerPacks[2] = ExtraPack.powerPacks[2] - 1;
                StoreManager.saveBoosterArray(ExtraPack.powerPacks);
                if (ExtraPack.powerPacks[2] < 1)
                {
                    ExtraPack.mee.specialPacks_txt[2].text = "+";
                }
                Invoke("stoppowerMode",1f);
            }
        }
        else if (Extrapack_btns.selectedPowerIs == StoreManager.ROCKET_V)
        {
            if (BoosterStrip.RocketVEnabled && ExtraPack.powerPacks[3] > 0)
            {

                inpowerupmode = true;
                // Only SpecialFive is spared from forced destruction here. It is compared against
                // the same "rocketH_pwr_panel" string as the horizontal rocket.
                if (gm.board[arrayRef[0], arrayRef[1]].pd is SpecialFive)
                {
                }
                else
                {
                    if (Extrapack_btns.powerOnpanel != "rocketH_pwr_panel")
                    {
                        gm.board[arrayRef[0], arrayRef[1]].forceDestroyBox();
                        Extrapack_btns.powerOnpanel = "None";
                    }
                }
                // A bomb fires doBombPower with 1 and a horizontal piece fires its horizontal
                // power; the vertical power always runs afterwards.
                if (gm.board[arrayRef[0], arrayRef[1]].pd is BombPiece)
                {
                    BombPiece.mee.doBombPower(arrayRef, 1);
                }

                if (gm.board[arrayRef[0], arrayRef[1]].pd is HorizontalPiece)
                {
                    HorizontalPiece.mee.doHorizontalPower(arrayRef);
                }
                VerticalPiece.mee.doVerticalPower(arrayRef);


                ExtraPack.powerPacks[3] = ExtraPack.powerPacks[3] - 1;
                StoreManager.saveBoosterArray(ExtraPack.powerPacks);
                if (ExtraPack.powerPacks[3] < 1)
                {
                    ExtraPack.mee.specialPacks_txt[3].text = "+";
                }
                Invoke("stoppowerMode",1f);
            }
        }
        else if (Extrapack_btns.selectedPowerIs == StoreManager.CHOCO_PLUS_PWR)
        {
            // Set when the target's own power, the SpecialFive coroutine or the bomb cross, takes
            // the place of the default horizontal plus vertical blast.
            bool spFive = false;
            if (BoosterStrip.ChacoPlusEnabled && ExtraPack.powerPacks[4] > 0)
            {
                if (!(gm.board[arrayRef[0], arrayRef[1]].pd is BlockerPiece))
                {
                    GamePiece piece = gm.board[arrayRef[0], arrayRef[1]].piece;
                    // On a treasure, this returns early in the same way as the magic ball, keeping
                    // the stock and skipping the save.
                    if (piece.thisPiece.tag == "treasure")
                    {
                        print("--------H & V Clicked on treasure Piece--------");
                        commonCodeForPowerUps();
                        Invoke("makedelay_power", .5f);
                        return;
                    }
                    else
                    {
                        // Slot 7 counts uses of this booster. It is bumped before the locked-panel
                        // return below, so a locked cell still counts a use while keeping the
                        // stock.
                        GSConfig.objCollectList[7] = GSConfig.objCollectList[7] + 1;
                        if (gm.board[arrayRef[0], arrayRef[1]].pd is SpecialFive)
                        {
                            print("--------H & V Clicked on SpecialFive Piece--------");
                            int[] loc = new int[2];
                            loc[0] = arrayRef[0];
                            loc[1] = arrayRef[1];
                            SpecialFive.mee.StartCoroutine(SpecialFive.mee.performSpecialFivePower_Footer(arrayRef, loc, gm.board[loc[0], loc[1]].piece,
                                                                                     gm.board[arrayRef[0], arrayRef[1]].piece, .5f + 1.0f, gm.board[loc[0], loc[1]].piece.slotNum, "VerHor"));
                            Extrapack_btns.powerOnpanel = "None";
                            spFive = true;

                        }
                        else if (gm.board[arrayRef[0], arrayRef[1]].pd is BombPiece)
                        {
                            print("--------H & V Clicked on Bomb Piece--------");
                            // The same coordinates are passed as both arguments.
                            BombPiece.mee.PerformWithHorizVert(arrayRef, arrayRef);
                            spFive = true;
                        }
                        else
                        {
                            // A locked panel returns here, before the stock is spent and before
                            // the save at the end.
                            if (gm.board[arrayRef[0], arrayRef[1]].panel.pnd is LockedPanel)
                                return;
                            if (Extrapack_btns.powerOnpanel != "rocketH_pwr_panel")
                            {
                                gm.board[arrayRef[0], arrayRef[1]].forceDestroyBox();
                                Extrapack_btns.powerOnpanel = "None";
                            }
                        }
                        BoardPanel panel = gm.board[arrayRef[0], arrayRef[1]].panel;
                        PanelDefinition pd = panel.pnd;


                        if (piece.thisPiece != null && piece.thisPiece.tag == "treasure")
                        {
                            if (piece.pd is TreasurePiece)
                            {
                        
                                WinningConditions.obj.treasuresCollected++;
                            }
                            else if (piece.pd is TreasurePieceSecond)
                            {
                                WinningConditions.obj.secondtreasuresCollected++;
                            }
                        }

                        // Only ordinary pieces get the default cross: the horizontal power and
                        // then the vertical power from this cell.
                        if (!spFive)
                        {
                            HorizontalPiece.mee.doHorizontalPower(arrayRef);
                            VerticalPiece.mee.doVerticalPower(arrayRef);
                        }
                        ExtraPack.powerPacks[4] = ExtraPack.powerPacks[4] - 1;
                        commonCodeForPowerUps();
                        StoreManager.saveBoosterArray(ExtraPack.powerPacks);
                        if (ExtraPack.powerPacks[4] < 1)
                        {
                            ExtraPack.mee.specialPacks_txt[4].text = "+";
                        }
                    }
                }
            }
        }
        else if (Extrapack_btns.selectedPowerIs == StoreManager.FREESWITCH)
        {
            // This booster spends no stock here. It starts a drag from this cell the same way a
            // plain press does, and OnMouseEnter then finishes the drag.
            if (BoosterStrip.FreeSwitchEnabled && ExtraPack.powerPacks[5] > 0)
            {
                print("------- freeSwith using");
                GSConfig.objCollectList[6] = GSConfig.objCollectList[6] + 1;
                ExtraPack.Switchfreely = true;
                // This runs straight from OnMouseDown rather than through Invoke, so the drag is
                // armed while the button is still held.
                dragOrigin = arrayRef;
                isBeingDragged = true;

                if (ExtraPack.powerPacks[5] < 1)
                {
                    ExtraPack.mee.specialPacks_txt[5].text = "+";
                }
            }
        }
        else if (Extrapack_btns.selectedPowerIs == StoreManager.CHOCOGRID)
        {
            // The piece type picks the effect. A vertical or horizontal piece fires the bomb's
            // horizontal and vertical combo, and SpecialFive fires "Bomb". A bomb is destroyed and
            // then fires doBombPower with 2. Any other piece is destroyed and fires doBombPower
            // with 1, unless its panel is locked.
            if (BoosterStrip.ChacoGridEnabled && ExtraPack.powerPacks[6] > 0)
            {
                if (!(gm.board[arrayRef[0], arrayRef[1]].pd is BlockerPiece))
                {
                    GamePiece piece = gm.board[arrayRef[0], arrayRef[1]].piece;

                    // On a treasure, this returns early in the same way as the other cross
                    // boosters, with no stock spent and no save.
                    if (piece.thisPiece.tag == "treasure")
                    {
                        print("--------H & V Clicked on treasure Piece--------");
                        commonCodeForPowerUps();
                        Invoke("makedelay_power", .5f);
                        return;
                    }
                else
                    {
                        print("------- chocoGrid using");
                        // Slot 8 counts chocogrid uses.
                        GSConfig.objCollectList[8] = GSConfig.objCollectList[8] + 1;
                        if (gm.board[arrayRef[0], arrayRef[1]].pd is VerticalPiece)
                        {
                            print("--------H & V Clicked on Vertical Piece--------");
                            BombPiece.mee.PerformWithHorizVert(arrayRef, arrayRef);
                        }
                        else if (gm.board[arrayRef[0], arrayRef[1]].pd is HorizontalPiece)
                        {
                            print("--------H & V Clicked on Horizontal Piece--------");
                            BombPiece.mee.PerformWithHorizVert(arrayRef, arrayRef);
                        }
                        else if (gm.board[arrayRef[0], arrayRef[1]].pd is SpecialFive)
                        {
                            print("--------H & V Clicked on SpecialFive Piece--------");
                            int[] loc = new int[2];
                            loc[0] = arrayRef[0];
                            loc[1] = arrayRef[1];
                            SpecialFive.mee.StartCoroutine(SpecialFive.mee.performSpecialFivePower_Footer(arrayRef, loc, gm.board[loc[0], loc[1]].piece,
                                                                                     gm.board[arrayRef[0], arrayRef[1]].piece, .5f + 1.0f, gm.board[loc[0], loc[1]].piece.slotNum, "Bomb"));

                        }
                        else if (gm.board[arrayRef[0], arrayRef[1]].pd is BombPiece)
                        {
                            print("--------H & V Clicked on Bomb Piece--------");
                            gm.board[arrayRef[0], arrayRef[1]].forceDestroyBox();
                            BombPiece.mee.doBombPower(arrayRef, 2);
                        }
                        else
                        {
                            print("--------H & V Clicked on else --------");
                            // A locked panel returns before the stock is spent, but after the use
                            // was counted above.
                            if (!(gm.board[arrayRef[0], arrayRef[1]].panel.pnd is LockedPanel))
                                gm.board[arrayRef[0], arrayRef[1]].forceDestroyBox();
                            else
                                return;

                            BombPiece.mee.doBombPower(arrayRef, 1);
                        }
                        ExtraPack.powerPacks[6] = ExtraPack.powerPacks[6] - 1;
                        commonCodeForPowerUps();
                        StoreManager.saveBoosterArray(ExtraPack.powerPacks);
                        if (ExtraPack.powerPacks[6] < 1)
                        {
                            ExtraPack.mee.specialPacks_txt[6].text = "+";
                        }
                    }
                }
            }
        }
        else if (Extrapack_btns.selectedPowerIs == StoreManager.COLORCHANGER)
        {
            // Locked or frost panels return before anything else, including the selection reset
            // and the save at the end.
            if (gm.board[arrayRef[0], arrayRef[1]].panel.pnd is LockedPanel || gm.board[arrayRef[0], arrayRef[1]].panel.pnd is FrostPanel)
                return;
            if (BoosterStrip.ColorChangerEnabled && ExtraPack.powerPacks[7] > 0)
            {
                // Recolours the piece using its master and slotNum, passing the 2.0f and true
                // arguments; the panel is hit afterwards.
                SpecialFive.mee.colorChange_arjun(arrayRef, gm.board[arrayRef[0], arrayRef[1]].piece.master, gm.board[arrayRef[0], arrayRef[1]].piece.slotNum, 2.0f, true);
                commonCodeForPowerUps();
                gm.board[arrayRef[0], arrayRef[1]].panelHit();

                ExtraPack.powerPacks[7] = ExtraPack.powerPacks[7] - 1;
                StoreManager.saveBoosterArray(ExtraPack.powerPacks);
                if (ExtraPack.powerPacks[7] < 1)
                {
                    ExtraPack.mee.specialPacks_txt[7].text = "+";
                }
            }
            // Scheduled whether or not the enable and stock check above passed.
            Invoke("changecolor", 3.0f);

        }
        // Clears the selected booster half a second later, then writes the use counters to
        // PlayerPrefs.
        Invoke("makedelay_power", .5f);
        PlayerPrefsX.SetIntArray("objCollectedCount", GSConfig.objCollectList);
        
    }
    /// <summary>
    /// Called through Invoke by its name as a string, so a rename must also change every
    /// Invoke("makedelay_power", ...) call.
    /// </summary>
    void makedelay_power()
    {
        Extrapack_btns.selectedPowerIs = "None";
    }
    /// <summary>
    /// Shows the selection marker on this piece, then acts on the selected booster. With no booster
    /// it starts a drag, free switch runs at once, and any other booster runs makedelay after 0.5
    /// s.
    /// </summary>
    void OnMouseDown()
    {
        if (GameManager.gamePaused)
            return;
        // Reset on every press, so the powerOnpanel checks in makedelay see "None" unless the
        // value changes before makedelay runs.
        Extrapack_btns.powerOnpanel = "None";
        gm.selecetedcandyobj.SetActive(true);
        gm.selecetedcandyobj.transform.position = transform.position;
        if (Extrapack_btns.selectedPowerIs == "None")
        {
            dragOrigin = arrayRef;
            isBeingDragged = true;
        }
        else if (Extrapack_btns.selectedPowerIs == StoreManager.FREESWITCH)
        {
			makedelay();
        }
        else
        {
            // The half-second delay means makedelay reads selectedPowerIs as it stands then, not
            // as it was at the press.
            Invoke("makedelay", .5f);
        }
    }
    /// <summary>
    /// Lowers the booster strip highlight, refreshes the stock counts text and clears the booster
    /// selections.
    /// </summary>
    void commonCodeForPowerUps()
    {
        BoosterStrip.obj.HiLightDownToNorm();
        ExtraPack.mee.updatePowerpackText();
        Extrapack_btns.clearSelections();
    }
    /// <summary>
    /// Called by Invoke one second after a rocket fires, which ends the power-up mode that the
    /// rocket branch raised.
    /// </summary>
    void stoppowerMode()
    {
        inpowerupmode = false;
    }
    /// <summary>
    /// Called by Invoke three seconds after the colour changer branch runs.
    /// </summary>
    void changecolor()
    {
        ExtraPack.mee.colorbomb();

    }
    /// <summary>
    /// When the game is paused this returns before clearing anything, so the marker and the drag
    /// flag stay as they were through the pause.
    /// </summary>
    void OnMouseUp() {
        if (GameManager.gamePaused)
            return;
		gm.selecetedcandyobj.SetActive(false);
        isBeingDragged = false;
    }

    /// <summary>
    /// Unity calls this only when the button is released over the same collider it was pressed on.
    /// It passes this cell's coordinates on to JMFRelay.
    /// </summary>
    void OnMouseUpAsButton()
    {
        if (GameManager.gamePaused)
            return;
        JMFRelay.onPieceClick(arrayRef[0], arrayRef[1]);
    }   
}
