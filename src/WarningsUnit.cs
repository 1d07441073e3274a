/*
 * Button handlers that each close one warning panel by its motion id.
 */
using UnityEngine;

public class WarningsUnit : MonoBehaviour {

	public void CloseWarningUnitDone () {
        EMMotionManager.Close("Motion720c8");
	}

	public void CloseWarningCoins () {
        EMMotionManager.Close("Motiona518e");
	}
}
