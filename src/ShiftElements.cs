/*
 * Compacts the crystals of a square grid toward one edge for a move up, down, left or right. init
 * hands it the grid array shared with GameMatrix and must run before any move. Each public move
 * first resets every crystal's count to 1, then, line by line, repeatedly fills the empty cell
 * nearest the target edge with the nearest crystal behind it. It calls move on that crystal with
 * the cell's position from GameMatrix. Down packs toward the highest second index and up toward
 * zero; right packs toward the highest first index and left toward zero.
 */
using UnityEngine;

public class ShiftElements {
	private Crystal[,] matrix;
	private int size;
	private GameMatrix gameMatrix;
	

	public ShiftElements()
	{
	}
	
	/// <summary>
	/// Stores the array reference rather than a copy, so every shift here changes the grid that
	/// GameMatrix holds.
	/// </summary>
	public void init(Crystal[,] matrix, int size, GameMatrix gameMatrix)
	{
		this.matrix = matrix;
		this.size = size;
		this.gameMatrix = gameMatrix;
	}
	
	int FindFirstEmpty(int x)
	{
		for(int i = size-1; i > 0; i--)
		{
			if(matrix[x, i]== null)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	int FindFirstEmptyRowLeft(int y)
	{
		for(int i = 0; i < size; i++)
		{
			if(matrix[i, y]== null)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	int FindFirstEmptyRowRight(int y)
	{
		for(int i = size - 1; i > 0; i--)
		{
			if(matrix[i, y] == null)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	int FindFirstValidRowLeft(int ix, int y)
	{
		for(int i = ix; i < size; i++)
		{
			if(matrix[i, y] != null)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	int FindFirstValidRowRight(int ix, int y)
	{
		for(int i = ix; i >= 0; i--)
		{
			if(matrix[i, y] != null)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	int FindFirstValid(int x, int iy)
	{
		for(int i = iy; i >= 0; i--)
		{
			if(matrix[x, i] != null)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	int FindFirstValidUp(int x, int iy)
	{
		for(int i = iy; i < size; i++)
		{
			if(matrix[x, i] != null)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	int FindFirstEmptyUp(int x)
	{
		for(int i = 0; i < size; i++)
		{
			if(matrix[x, i] == null)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Moves at most one crystal per call, returning false when nothing moved. Example, one column
	/// from index 0 to 3 holding A, empty, B, empty: the first call finds 3 empty and B at 2,
	/// moving B to 3; the next finds 2 empty and A at 0, moving A to 2; the third finds 1 empty
	/// with nothing above it, so it stops with the column holding empty, empty, A, B.
	/// </summary>
	bool ShiftColumnElements(int x)
	{
		int indEmpty = FindFirstEmpty(x);
		if(indEmpty >= 0)
		{
			int indValid = FindFirstValid(x, indEmpty);
			if(indValid >= 0)
			{
				matrix[x, indEmpty] = matrix[x, indValid];
				matrix[x, indValid] = null;
				// The array is updated before move is called, so the crystal's target position
				// matches its new cell.
				matrix[x, indEmpty].move(gameMatrix.GetCrystalPos(x, indEmpty));
				return true;
			}
		}
		return false;
	}
	
	bool ShiftColumnElementsUp(int x)
	{
		int indEmpty = FindFirstEmptyUp(x);
		if(indEmpty >= 0)
		{
			int indValid = FindFirstValidUp(x, indEmpty);
			if(indValid >= 0)
			{
				matrix[x, indEmpty] = matrix[x, indValid];
				matrix[x, indValid] = null;
				matrix[x, indEmpty].move(gameMatrix.GetCrystalPos(x, indEmpty));
				return true;
			}
		}
		return false;
	}
	
	bool ShiftRowLeftElements(int y)
	{
		int indEmpty = FindFirstEmptyRowLeft(y);
		if(indEmpty >= 0)
		{
			int indValid = FindFirstValidRowLeft(indEmpty, y);
			if(indValid >= 0)
			{
				matrix[indEmpty, y] = matrix[indValid, y];
				matrix[indValid, y] = null;
				matrix[indEmpty, y].move(gameMatrix.GetCrystalPos(indEmpty, y));
				return true;
			}
		}
		return false;
	}
	
	bool ShiftRowRightElements(int y)
	{
		int indEmpty = FindFirstEmptyRowRight(y);
		if(indEmpty >= 0)
		{
			int indValid = FindFirstValidRowRight(indEmpty, y);
			if(indValid >= 0)
			{
				matrix[indEmpty, y] = matrix[indValid, y];
				matrix[indValid, y] = null;
				matrix[indEmpty, y].move(gameMatrix.GetCrystalPos(indEmpty, y));
				return true;
			}
		}
		return false;
	}
	
	void ShiftColumnUp(int x)
	{
		// Each pass moves one crystal; the loop ends once no empty cell has a crystal behind it.
		while(ShiftColumnElementsUp(x))
		{
		}
	}
	
	void ShiftColumn(int x)
	{
		while(ShiftColumnElements(x))
		{
		}
	}
	
	void ShiftRowLeft(int y)
	{
		while(ShiftRowLeftElements(y))
		{
		}
	}
	
	void ShiftRowRight(int y)
	{
		while(ShiftRowRightElements(y))
		{
		}
	}
	
	void ShiftElementsDown()
	{
		for(int i = 0; i < size; i++)
		{
			ShiftColumn(i);
		}
	}
	
	void ShiftElementsUp()
	{
		for(int i = 0; i < size; i++)
		{
			ShiftColumnUp(i);
		}
	}
	
	void ShiftElementsLeft()
	{
		for(int i = 0; i < size; i++)
		{
			ShiftRowLeft(i);
		}
	}
	
	void ShiftElementsRight()
	{
		for(int i = 0; i < size; i++)
		{
			ShiftRowRight(i);
		}
	}
	
	/// <summary>
	/// Runs before every shift, so each crystal begins the move with a count of 1.
	/// </summary>
	void resetAll()
	{
		for(int y = 0; y < size; y++)
			for(int x = 0; x < size; x++)
			{
				if(matrix[x, y] != null)
				matrix[x, y].SetCount(1);
			}
	}
	
	public void up()
	{
		resetAll();
		ShiftElementsUp();
	}
	
	public void down()
	{
		resetAll();
		ShiftElementsDown();
	}
	
	public void left()
	{
		resetAll();
		ShiftElementsLeft();
	}

	public void right()
	{
		resetAll();
		ShiftElementsRight();
	}
}
