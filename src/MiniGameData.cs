/*
 * Holds one mini game's progress: a bonus counter, per-symbol star data keyed by symbol id, and
 * the medal earned from the number of symbols done. calculateMedal sets the medal when the done
 * count hits a threshold. It also increments the current profile's overallStars for each medal
 * shown, until gold is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniGameData
{

	public int bonus;

	public int maxSymbol;

	public GAME_TYPE gameType = GAME_TYPE.WORD;

	public MEDAL medal;

    public bool isAlreadyDone; // if it's full done don't update stars at the second time

    public Dictionary<string, SymbolData> symbols;

    public MiniGameData(GAME_TYPE gameType, int maxSymbol)
	{
		bonus = 0;
		medal = MEDAL.NONE;
        this.gameType = gameType;
        this.isAlreadyDone = false;
        symbols = new Dictionary<string, SymbolData>();
		this.maxSymbol = maxSymbol;
	}

    public int getStarInAllSymbols()
    {
        int amount = 0;
        foreach (KeyValuePair<string, SymbolData> entry in symbols)
        {
            // Sums each symbol's best star count, not its last one.
            amount += entry.Value.starMaxCount;
        }

        return amount;
    }  

    public int getDoneSymbolCount()
    {
        int count = 0;
        foreach (KeyValuePair<string, SymbolData> entry in symbols)
        {
            if (entry.Value.isSymbolDone == true) count++;
        }

        return count;
    }

    public bool calculateMedal()
    {
        bool showMedal = false;

        // Thresholds are integer thirds of maxSymbol. With 10 symbols, bronze shows at 3 done,
        // silver at 6 and gold at 10. Any other count leaves the medal as it was and returns
        // false.
        int devide = maxSymbol / 3;

        if (getDoneSymbolCount() == devide)
        {
            medal = MEDAL.BRONZE;
            showMedal = true;
        }
        else if (getDoneSymbolCount() == (devide * 2))
        {
            medal = MEDAL.SILVER;
            showMedal = true;
        }
        else if (getDoneSymbolCount() == (maxSymbol))
        {
            medal = MEDAL.GOLD;
            showMedal = true;
        }
        else
        {
            showMedal = false;
        }

        //if show new medal then update profile info
        if (showMedal == true && isAlreadyDone == false )
        {
            GameData.Instance.currentProfile.overallStars++;
            if (medal == MEDAL.GOLD)
            {
                // Once gold has been reached, this flag stops any further overallStars increments.
                isAlreadyDone = true;
            }
        }

        return showMedal;
    }

    public enum GAME_TYPE
    {
        UNKNOWN,
        TRACE,
        WORD
    }

    public enum MEDAL
    {
        NONE,
        BRONZE,
        SILVER,
        GOLD
    }

    public void resetProgressAfterGameDone()
    {
        // Only TRACE games reset. Replacing the dictionary drops every done flag and star, while
        // isAlreadyDone keeps its value.
        if (this.gameType == GAME_TYPE.TRACE)
        {
            this.bonus = 0;
            this.medal = MEDAL.NONE;
            this.symbols = new Dictionary<string, SymbolData>();           
        }
    }

}
