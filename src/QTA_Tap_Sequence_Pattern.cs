/*
 * Places one QTA_Tap_Button at each position in _buttonPos and gives the buttons a random ordering
 * of the weights 1 to N, where N is the position count. Each button gets the parent set on this
 * pattern, QTA_Tap_Sequence first and QTA_MOVING_TAP otherwise.
 */
using UnityEngine;

public class QTA_Tap_Sequence_Pattern : MonoBehaviour
{
	public Vector3[] _buttonPos;
	public QTA_Tap_Button _buttonPrefab;
	private QTA_Tap_Sequence _qta;
	private QTA_MOVING_TAP _qtam;

	Color[] _colors = new Color [7] {
		new Color (1,1,1,1),
		new Color (0f/255, 255f/255, 0f/255,1),
		new Color (255f/255, 0f/255, 0f/255,1),
		new Color (0f/255, 0f/255, 255f/255,1),
		new Color (0f/255, 255f/255, 0f/255,1),
		new Color (255f/255, 255f/255, 0f/255,1),
		new Color (0, 255f/255, 255f/255,1),
	};

	void Start ()
	{
		
	}

	public void SetQTAParrent (ref QTA_Tap_Sequence qta)
	{
		_qta = qta;
	}

	public void SetQTAParrent (ref QTA_MOVING_TAP qta)
	{
		_qtam = qta;
	}

	public void GenerateButtons ()
	{
			
		int[] _randomNumber = new int[_buttonPos.Length];
		int[] _buttonWeight = new int[_buttonPos.Length];

		for (int j=0; j<_buttonPos.Length; j++) {			
			_buttonWeight [j] = 0;
			_randomNumber [j] = j + 1;
		}
		int x = 1;
		int y = _buttonPos.Length;

		// Draws values from 1 to N and retries until one not yet assigned comes up, so
		// _buttonWeight becomes a permutation; e.g. three positions may end as 2, 3, 1. The zeros
		// from the first loop mark unassigned slots and never match a draw.
		for (int i=0; i<_buttonPos.Length; i++) {			
			int z = 0;
			while (z == 0) {
				int ijk = Random.Range (x, y + 1);

				int a = 0;
				for (int c=0; c<_buttonPos.Length; c++) {
					if (_buttonWeight [c] == ijk) {
						a++;
					}
				}
				if (a == 0) {
					z = ijk;
				}

			}
			_buttonWeight [i] = z;
		}

		for (int i=0; i<_buttonPos.Length; i++) {
		QTA_Tap_Button _btn = Instantiate (_buttonPrefab) as QTA_Tap_Button;
		_btn.transform.parent = transform;
		_btn.transform.localPosition = _buttonPos[i];
		if(_qta == null) {
			_btn.SetQTAParrent(ref _qtam);
		}else{
			_btn.SetQTAParrent(ref _qta);
		}

		_btn.SetWeight(_buttonWeight[i]);
	}
}
		
	
	void Update ()
	{
		
	}
}
