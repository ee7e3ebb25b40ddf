/*
 * Presents a player's server attributes as typed properties over NetObject's string attribute map.
 * Most getters look up an eEntityAttr key and parse it on each read, so they show every SetAttr
 * change at once. A missing or unparsable value reads as 0 or null. A second group reads
 * attributes by name through GetAttrInt64.
 */
using System;
using monster;
using tframework;
using UnityEngine;

public class NetPLAYER : NetObject
{
    public NetPLAYER(oObject _obj)
        : base(_obj)
    {
    }


    public long ID
    {
        // Comes from the object's id field, not from the attribute map, so attribute syncs never
        // change it.
        get { return oObject.id; }
    }


    public oPosition pos
    {
        get
        {
            string str;
            // The position is stored as text of the form "x|y". Example: "12|-5" gives x 12 and y
            // −5.
            if (oObject.attr_str_map.c2list_pair.TryGetValue((int)eEntityAttr.attr_pos, out str))
            {
                string[] pos = str.Split(new char[1] { '|' });
                // Anything other than exactly two parts, or a part that is not an int, falls
                // through to the error log below.
                if (pos.Length == 2)
                {
                    oPosition result = new oPosition();
                    if (int.TryParse(pos[0], out result.x) && int.TryParse(pos[1], out result.y))
                    {
                        return result;
                    }
                }
            }
            Debug.LogError("这个实体没有位置属性");
            // In the failure case the caller gets a new oPosition with default fields rather than
            // null.
            return new oPosition();
        }
    }


    /// <summary>
    /// 角色名称
    /// </summary>
    public string name
    {
        get { return GetAttr_str(eEntityAttr.attr_name); }
    }


    /// <summary>
    /// 怪兽血量
    /// </summary>
    public int hp
    {
        get { return GetAttr_int(eEntityAttr.attr_cur_hp); }
    }


    /// <summary>
    /// 怪兽诅咒值
    /// </summary>
    public int sp
    {
        get { return GetAttr_int(eEntityAttr.attr_cur_sp); }
    }


    /// <summary>
    /// 静步等级
    /// </summary>
    public int senselv
    {
        get { return GetAttr_int(eEntityAttr.attr_sense_lv); }
    }


    /// <summary>
    /// 静步灵敏度
    /// </summary>
    public int threshold
    {
        get { return GetAttr_int(eEntityAttr.attr_sense_threhold); }
    }


    /// <summary>
    /// 角色等级
    /// </summary>
    public int lv
    {
        get { return GetAttr_int(eEntityAttr.attr_lv); }
    }


    public string block
    {
        get { return GetAttr_str(eEntityAttr.attr_cur_block); }
    }


    /// <summary>
    /// 速度等级
    /// </summary>
    public int speedlv
    {
        get { return GetAttr_int(eEntityAttr.attr_speed_lv); }
    }


    /// <summary>
    /// 胆魄等级
    /// </summary>
    public int couragelv
    {
        get { return GetAttr_int(eEntityAttr.attr_courage_lv); }
    }


    /// <summary>
    /// 天分等级
    /// </summary>
    public int genuslv
    {
        get { return GetAttr_int(eEntityAttr.attr_quality_lv); }
    }


    /// <summary>
    /// 天梯结算按时间
    /// </summary>
    public long settlementtime
    {
        // Read through GetAttr_int, so the stored text must parse as an int; otherwise this
        // returns 0.
        get { return GetAttr_int(eEntityAttr.attr_settlement_time); }
    }


    /// <summary>
    /// 总积分
    /// </summary>
    public long score
    {
        get { return GetAttr_int(eEntityAttr.attr_score); }
    }


    /// <summary>
    /// 最后在线时间
    /// </summary>
    public long lastlogintime
    {
        get
        {
            return GetAttr_int(eEntityAttr.attr_last_login_time);
        }
    }


    /// <summary>
    /// 速度
    /// </summary>
    public int speed
    {
        get { return GetAttr_int(eEntityAttr.attr_speed); }
    }


    public int currcanattack
    {
        get { return GetAttr_int(eEntityAttr.attr_curr_can_attack); }
    }

    public int currdanger
    {
        get { return GetAttr_int(eEntityAttr.attr_curr_danger); }
    }

    public int sense
    {
        get { return GetAttr_int(eEntityAttr.attr_sense); }
    }

    public int inptinterval
    {
        get { return GetAttr_int(eEntityAttr.attr_inpt_move_interval); }
    }

    public int maxcanattack
    {
        get { return GetAttr_int(eEntityAttr.attr_max_can_attack); }
    }

    /// <summary>
    /// 语音聊天
    /// </summary>
    public string chatid
    {
        get { return GetAttr_str(eEntityAttr.attr_chatid); }
    }


    /// <summary>
    /// 上次签到时间{毫秒值}
    /// </summary>
    public long signlasttime
    {
        // Stored as milliseconds, past the int range, so it is parsed as a long; 0 when missing.
        get { long value; long.TryParse(GetAttr_str(eEntityAttr.attr_sign_last_time), out value); return value; }
    }

    /// <summary>
    /// 关闭充值限制
    /// </summary>
    public bool paylimit
    {
        // Any nonzero value reads true; 0, a missing key or unparsable text reads false.
        get { return GetAttr_int(eEntityAttr.attr_pay_limit) == 0 ? false : true; }
    }


    /// <summary>
    /// 时区
    /// </summary>
    public long timezone
    {
        // Whole hours. CoreDataManager multiplies this by 3,600,000 to get the millisecond offset
        // it uses in its sign-in check.
        get { return GetAttr_int(eEntityAttr.attr_time_zone); }
    }


    /// <summary>
    /// 当前怪兽id
    /// </summary>
    public int monsterid
    {
        // 0 when the attribute is missing; CoreDataManager.CurrMonsterId treats 0 as no current
        // monster.
        get { return GetAttr_int(eEntityAttr.attr_curr_cardid); }
    }

    /// <summary>
    /// 阵营
    /// </summary>
    public eTeamTag team_tag
    {
        get
        {
            // The int is cast to the enum without a range check, so an unknown number gives an
            // eTeamTag value that no named member matches.
            return (eTeamTag)GetAttr_int(eEntityAttr.attr_team_tag);
        }
    }


    /// <summary>
    /// 武器信息
    /// </summary>
    public weaponrecord weaponrecord
    {
        get
        {
            // A new record is built on each read, so changing the returned record does not touch
            // the player's attributes.
            monster.weaponrecord record = new monster.weaponrecord();
            record.weaponid = GetAttr_int(eEntityAttr.attr_cur_weaponid);
            record.serialid = GetAttr_str(eEntityAttr.attr_weaponserialid);
            return record;
        }
    }


    /// <summary>
    /// Attributes synced by name; each reads 0, with a logged warning, until the server has sent it.
    /// state is an ePlayerState value.
    /// </summary>
    public long state { get { return GetAttrInt64("state"); } }

    /// <summary>
    /// Read by name like the other properties in this group.
    /// </summary>
    public long skinid { get { return GetAttrInt64("skinid"); } }

    public long cur_point { get { return GetAttrInt64("cur_point"); } }

    public long cur_point_max { get { return GetAttrInt64("cur_point_max"); } }

    public long own_item_id { get { return GetAttrInt64("own_item_id"); } }

    public long kill_food { get { return GetAttrInt64("kill_food"); } }

    public long kill_enemy { get { return GetAttrInt64("kill_enemy"); } }

    public long killed_enemy { get { return GetAttrInt64("killed_enemy"); } }

    public long kill_streak { get { return GetAttrInt64("kill_streak"); } }

    public long kill_streakmax { get { return GetAttrInt64("kill_streakmax"); } }

    public long use_item_count { get { return GetAttrInt64("use_item_count"); } }

    public long attr_invincible { get { return GetAttrInt64("attr_invincible"); } }

    public long attr_anchorage { get { return GetAttrInt64("attr_anchorage"); } }

    public long attr_cloaking { get { return GetAttrInt64("attr_cloaking"); } }

    public long attr_reverse { get { return GetAttrInt64("attr_reverse"); } }

    public long diamond { get { return GetAttrInt64("diamond"); } }

    public long seasonhonormax { get { return GetAttrInt64("seasonhonormax"); } }

    public long historyhonormax { get { return GetAttrInt64("historyhonormax"); } }

    public long last_dan { get { return GetAttrInt64("last_dan"); } }

    public long killtotal { get { return GetAttrInt64("killtotal"); } }

    public long weightpointmax { get { return GetAttrInt64("weightpointmax"); } }

    public long signcount { get { return GetAttrInt64("signcount"); } }

    public long meleebattlecount { get { return GetAttrInt64("meleebattlecount"); } }

    public long meleechampioncount { get { return GetAttrInt64("meleechampioncount"); } }

    public long teambattlecount { get { return GetAttrInt64("teambattlecount"); } }

    public long teamchampioncount { get { return GetAttrInt64("teamchampioncount"); } }
}
