using UnityEngine;
using UnityEngine.UI;


public class CertificateName : MonoBehaviour {
public Text certifName;

	// Use this for initialization
	void Start ()
  {
    // Shows the name entered at login, read from LoginUI's static field.
    certifName.text = LoginUI.userNameField;
	}
}
