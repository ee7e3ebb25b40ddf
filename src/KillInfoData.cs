/*
 * Holds one kill event: the killing player, the killed player and the kill title type, all set by
 * the constructor.
 */
using Message;

public class KillInfoData
{
    public NetPLAYER killer;
    public NetPLAYER killed;

    public eKillTitleType killTitle;

    public KillInfoData(NetPLAYER _killer,NetPLAYER _bekilled,eKillTitleType _killTitle)
    {
        killer = _killer;
        killed = _bekilled;
        killTitle = _killTitle;
    }
}
