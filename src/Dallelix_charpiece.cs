/*
 * Defines a character piece that moves up one row each time the board settles and ends the game
 * once it stays on the top row. The static flags switchChar, ReadyForDie and Charcheckgotofail
 * carry state from one settle to the next. Creating the piece clears the first two flags and adds
 * it to the winning conditions' CharList. Destroying it adds one to collected-object count 16 and
 * saves the counts.
 */
using UnityEngine;

[AddComponentMenu("JMF/Pieces/Dallelix_charpiece")]
public class Dallelix_charpiece : PieceDefinition
{
		public static bool switchChar = false;
        public static bool ReadyForDie = false;
		int[] targetCell=new int[2];
	   
		public static bool Charcheckgotofail = true;

		private WinningConditions wc {get { return JMFUtils.wc; }}

		public override void onPieceCreated(GamePiece gp)
		{
            ReadyForDie = false;
            switchChar = false;
            wc.CharList.Add(gp);
        }

		public override void onPieceDestroyed(GamePiece gp)
		{
            Debug.Log("--- climbingObj destroyed");
			GSConfig.objCollectList[16] += 1;
			PlayerPrefsX.SetIntArray("objCollectedCount", GSConfig.objCollectList);

		}




		public override bool performPower(int[] arrayRef)
		{
			return false ;
		}


		public override bool matchConditions(int xPos, int yPos, System.Collections.Generic.List<Board> linkedCubesX, System.Collections.Generic.List<Board> linkedCubesY, System.Collections.Generic.List<Board> linkedCubesTRBL, System.Collections.Generic.List<Board> linkedCubesTLBR)
		{

			return false ;
		}

		/// <summary>
		/// A click makes the piece ordinary and destructible.
		/// </summary>
		public override void onPlayerClick(Board board)
		{
			board.pd.isSpecial = false ;
			board.pd.isDestructible = true ;
		}

		/// <summary>
		/// The escape runs only while Charcheckgotofail is set, and the flag is set again
		/// afterwards, so clearing it elsewhere skips just one check.
		/// </summary>
		void checkTocallFail(Board board)
		{
			if (Charcheckgotofail) {
				JMFUtils.wc.DallelixCharEscaped = true;


			JMFUtils.wc.allowedMoves = 0;
			JMFUtils.wc.TimeGiven = 0;
			// The piece rises 5 units over 0.8 s, then slides to x -12 and grows to scale 3, while
			// gameOver starts after 0.5 s.
			iTween.MoveTo (board.piece.thisPiece.gameObject, board.piece.thisPiece.transform.position + new Vector3 (0, 5f, 0), 0.8f);
			iTween.MoveTo (board.piece.thisPiece.gameObject, iTween.Hash ("x", -12, "time", 0.5f, "delay", 0.8f));
			iTween.ScaleTo (board.piece.thisPiece.gameObject, new Vector3 (3, 3, 3), 1f);
			StartCoroutine (WinningConditions.obj.gameOver (true, 0.5f));
			}
			Charcheckgotofail = true;

		}

		public override void onBoardStabilize(Board board)
        {
           
            Debug.LogError(gm.GetComponent<WinningConditions>().callNewCharpiece + "   :: " +switchChar +   "   arjun ____________ " + board.arrayRef[0] + "  :: " + board.arrayRef[1] );
            // On the top row, the first settle only sets ReadyForDie, and the next settle with the
            // piece still there calls the escape; for example, with boardHeight 9, reaching row 8
            // arms it.
            if (board.arrayRef[1] == gm.boardHeight - 1 && switchChar)
            {
               
                if(ReadyForDie)
                {
                    checkTocallFail(board);

                }
                ReadyForDie = true;
               

            }
            else if(switchChar)
            {
                // Below the top row the armed state is cleared, and the piece swaps with the cell
                // directly above, (x, y+1).
                ReadyForDie = false;
                   int[] current = board.arrayRef;
                targetCell[0] = board.arrayRef[0];
                targetCell[1] = board.arrayRef[1]+1;
                print(targetCell[0] + " , " + targetCell[1]);
                
                iTween.PunchScale(board.piece.thisPiece.gameObject, new Vector3(1, 2, 1), 2f);


                board.piece.thisPiece.GetComponent<PieceTracker> ().ArjunSwap (current, targetCell);
			
			
		    }

			// While callNewCharpiece is set, specialMe is called with this definition on the piece
			// at cell (3, 0).
			if(gm.GetComponent<WinningConditions>().callNewCharpiece)
			{
              gm.board[3, 0].piece.specialMe(this);
            }





		}


}
