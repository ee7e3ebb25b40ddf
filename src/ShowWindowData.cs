/*
 * Plain set of options for showing a window; only executeNavLogic starts true.
 */
using UnityEngine;
using DG.Tweening;

public class ShowWindowData {

	public bool forceResetWindow;

	public bool forceClearBackSeqData;

	public BaseWindowContextData contextData;

	public bool checkNavigation;

	public bool ignoreAddNavData;

	public bool executeNavLogic = true;
}
