/*
 * Opens the Android email composer prefilled with a fixed recipient and subject, plus a feedback
 * body that embeds the device generation and the operating system string reported by the engine.
 */
using UnityEngine;

public class EmailComposer : MonoBehaviour {

	void ShowEmailComposer() {
		string body = "Thanks for playing! We'd love to hear your comments. \n\n" +
                        "If you find a bug, please let us know by filling out the details below" +
                        " and we'll try to fix it as soon as possible.\n\n" +
                        "Device: " + iPhoneSettings.generation.ToString() + "\n" +
                        "iOS Version: " + SystemInfo.operatingSystem + "\n\n" +
                        "Please describe the issue in as much detail as you can:\n\n\n" +
						"Thank you very much for your support!\nVelneNia.example";
		EtceteraAndroid.showEmailComposer("office@velnenia.example", "TrafficVille 3D Android Feedback", body, false);
	}
}
