/*
 * Holds one player's nickname with level, victory, fighter, turret and skin values as a read-only
 * record: the constructor stores all six once and each property only returns its field, so values
 * cannot change after construction.
 */
using UnityEngine;

public class ConvertData  {

    private int nLevel = 0;
    private int nVictory = 0;
    private int nFighter = 0;
    private int nTurret = 0;
    private int nSkin = 0;
    private string strUserNicName = string.Empty;

    /// <summary>
    /// Arguments bind by position with the name first, so swapping any two ints silently mislabels
    /// stats.
    /// </summary>
    public ConvertData (string _strUserName, int _nLevel, int _nVictory,int _nFight,int _nTurret,int _nSkin){
        nLevel = _nLevel;
        nVictory = _nVictory;
        nFighter = _nFight;
        nTurret = _nTurret;
        strUserNicName = _strUserName;
        nSkin = _nSkin;
    }

    public int Level{
    	get{
        	return nLevel;
        }
    }

    public int Viectory{
        get{
        	return nVictory;
        }
    }

    public int Fighter{
        get{
        	return nFighter;
        }
    }
    
    public int Turret{
        get{
        	return nTurret;
        }
    }
    
    public int Skin{
        get{
        	return nSkin;
        }
    }

    public string UserName{
        get{
        	return strUserNicName;
        }
    }

}
