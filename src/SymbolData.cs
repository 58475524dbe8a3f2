/*
 * Tracks one symbol's completion and stars. calculateStar turns an error count into 3, 2 or 1
 * stars, keeps the best result in starMaxCount and the latest in lastCountStar.
 */
using UnityEngine;

public class SymbolData
{
	public int starMaxCount;
    public int lastCountStar;
    public bool isSymbolDone;

    public SymbolData()
    {
        this.starMaxCount = 0;
        this.lastCountStar = 0;
        this.isSymbolDone = false;
    }

    public void calculateStar(int errorsAmount)
    {
        int currentStar = 0;

        if (errorsAmount == 0)
        {
            currentStar = 3;
        }
        else if (errorsAmount == 1)
        {
            currentStar = 2;
        }
        else
        {
            currentStar = 1;
        }

        // For example, 1 error after an earlier perfect run sets lastCountStar to 2 while
        // starMaxCount stays 3.
        if (currentStar > starMaxCount)
        {
            starMaxCount = currentStar;
        }

        lastCountStar = currentStar;
    }
}
