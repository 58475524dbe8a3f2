/*
 * Holds the player profile and the list of per-mini-game progress, with accessors keyed by a
 * 1-based mini game id and a string symbol id. CreateProfile must run first to build listMiniGame
 * from GameSettings. Symbol entries are created on demand by checkSymbolById before any read or
 * update, and changes are saved through GameData.Instance.Save.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserProfile 
{
	public int id;

	public string name;

    public int overallStars;

    public List<MiniGameData> listMiniGame;

    public void CreateProfile()
    {
        id = 1;
        name = GameSettings.defaultUserName;
        overallStars = 0;
        createMiniGames();
    }

    private void createMiniGames()
    {
        listMiniGame = new List<MiniGameData>();

        // Game 1 and any game past 4 are TRACE, game 2 is UNKNOWN, and games 3 and 4 are WORD.
        // Each game's symbol count comes from listSymbolsInGame at index i-1.
        for (int i = 1; i <= GameSettings.miniGameCount; i++)
        {
            MiniGameData.GAME_TYPE gameType = MiniGameData.GAME_TYPE.TRACE;
            if (i == 2) gameType = MiniGameData.GAME_TYPE.UNKNOWN;
            if (i == 3 || i == 4) gameType = MiniGameData.GAME_TYPE.WORD;

            MiniGameData mGame = new MiniGameData(gameType, GameSettings.listSymbolsInGame[i-1]);
            listMiniGame.Add(mGame);
        }
    }

    public int GetBonusesAmount(int minigameId)
    {
        int amount = 0;        
        // Ids are 1-based, so id 1 reads element 0. An id outside 1..count throws
        // ArgumentOutOfRangeException.
        MiniGameData miniGame = listMiniGame[minigameId - 1];        
        // Games 3 and 4 report the sum of their best symbol stars instead of the bonus counter.
        if (minigameId == 3 || minigameId == 4)
        {
            amount = miniGame.getStarInAllSymbols();
        }
        else
        {
            amount = miniGame.bonus;
        }
        return amount;
    }

    public void OnBonusCollected(int minigameId, int bonusValue)
    {
        MiniGameData miniGame = listMiniGame[minigameId - 1];
        // bonusValue is added as given and saved at once.
        miniGame.bonus = miniGame.bonus + bonusValue;
        GameData.Instance.Save();
    }

    public bool IsSymbolDone(int minigameId, string symbolId)
    {
        MiniGameData miniGame = listMiniGame[minigameId - 1];
        // Reading an unknown symbol adds an empty entry and saves, so even a read can store a new
        // record.
        checkSymbolById(miniGame, symbolId);
        return miniGame.symbols[symbolId].isSymbolDone;
    }

    public int GetStarsAmount(int minigameId, string symbolId)
    {
        MiniGameData miniGame = listMiniGame[minigameId - 1];
        checkSymbolById(miniGame, symbolId);
        return miniGame.symbols[symbolId].starMaxCount;
    }

    public int GetStarsOfLastPlayedSymbol(int minigameId, string symbolId)
    {
        MiniGameData miniGame = listMiniGame[minigameId - 1];
        checkSymbolById(miniGame, symbolId);
        return miniGame.symbols[symbolId].lastCountStar;
    }

    public void OnSymbolMedalDone(int minigameId, string symbolId, int errorsAmount, out MiniGameData.MEDAL showMedal)
    {
        showMedal = MiniGameData.MEDAL.NONE;
        MiniGameData miniGame = listMiniGame[minigameId - 1];
        checkSymbolById(miniGame, symbolId);

        SymbolData symbol = miniGame.symbols[symbolId];
        // The medal is recalculated only the first time a symbol is done; later completions go
        // straight to star scoring.
        if (symbol.isSymbolDone == false)
        {
            symbol.isSymbolDone = true;
            bool isChangeMedal = miniGame.calculateMedal();
            if (isChangeMedal == true)
            {
                showMedal = miniGame.medal;
            }
        }

        // Stars are scored only in WORD games, on every completion, so replaying a symbol can
        // raise starMaxCount.
        if (miniGame.gameType == MiniGameData.GAME_TYPE.WORD)
        {
            symbol.calculateStar(errorsAmount);
        }

        GameData.Instance.Save();
    }

    public int GetDoneSymbolCount(int minigameId)
    {
        MiniGameData miniGame = listMiniGame[minigameId - 1];
        return miniGame.getDoneSymbolCount();        
    }

    public MiniGameData.MEDAL GetCurrentMedal(int minigameId)
    {
        MiniGameData miniGame = listMiniGame[minigameId - 1];
        return miniGame.medal;
    }

    public void resetMiniGameProgress(int minigameId)
    {
        MiniGameData miniGame = listMiniGame[minigameId - 1];
        // Only TRACE games are actually reset, but the save runs for every game.
        miniGame.resetProgressAfterGameDone();
        GameData.Instance.Save();
    }

    private void checkSymbolById(MiniGameData miniGame, string symbolId)
    {
        // A missing symbol gets a zeroed SymbolData and is saved immediately.
        if (miniGame.symbols.ContainsKey(symbolId) == false)
        {
            SymbolData sd = new SymbolData();
            miniGame.symbols.Add(symbolId, sd);
            GameData.Instance.Save();
        }
    }

}
