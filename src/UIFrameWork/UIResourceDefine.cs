/*
 * Holds static lookup data that maps integer window ids to UI prefab paths, along with a shared
 * folder prefix for those prefabs.
 */
using UnityEngine;

using System.Collections.Generic;
namespace UIFrameWork 
{
	public class UIResourceDefine
	{
		/// <summary>
		/// Ids 1 and 2 share the path "Popup/UITips", and lookups by indexer throw for ids outside
		/// 1–25.
		/// </summary>
		public static Dictionary<int,string> windowPrefabPath = new Dictionary<int,string> 
		{
			{1,"Popup/UITips"},
			{2,"Popup/UITips"},
			{3,"UINotice"},
			{4,"UICreateName"},
			{5,"UILoading"},
			{6,"UILogin"},
			{7,"UIMail"},
			{8,"UIMainMenu"},
			{9,"UIMainGame"},
			{10,"UIMonsters"},
			{11,"UIPlayerInfo"},
			{12,"UIRank"},
			{13,"UISettlement"},
			{14,"UISetting"},
			{15,"UIShare"},
			{16,"UISignIn"},
			{17,"UITaskAchievement"},
			{18,"UIRewardPopup"},
			{19,"UIReconnection"},
			{20,"UIMatchRoom"},
			{21,"UIGuidance"},
			{22,"UIWebView"},
			{23,"UIGrade"},
			{24,"UIGradeSettlement"},
			{25,"UISeasonSettlement"},
		};
		/// <summary>
		/// Ends in a slash, so joining it with an entry such as "UILogin" yields
		/// "Prefab/UI/UILogin".
		/// </summary>
		public static string UIPrefabPath = "Prefab/UI/";
	}
}
