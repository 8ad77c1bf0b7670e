/*
 * Connects the scenario system to an external debug server. Received data either loads a scenario
 * script into a job queue and binds it to the ScenarioManager, or runs a short command. Screen
 * touches are sent back as local coordinates once the debugger has attached.
 */
using UnityEngine;
using Scenario;

public class ScenarioDebugger : MonoBehaviour
{
	private StroyDebugServer server;
	private bool connected;
	public Camera targetCamera;

	private JobQueue queue = new JobQueue();

	void Start()
	{
		server = new StroyDebugServer();
		server.Init();
		server.OnDebuggerAttached += Attached;
		server.OnReceiveData += Receive;

		targetCamera = gameObject.transform.parent.GetComponent<UnityEngine.Camera>();
	}

	void OnGUI()
	{
	}

	void Attached()
	{
		connected = true;
	}

	public void Receive(string data)
	{
		// data must be non-empty; a command needs at least three characters, because Substring(1,
		// 2) reads the two-letter code after '%'.
		if (data[0] == '@') //XML
		{
			queue.LoadString(data.Substring(1));
			ScenarioManager.Instance.BindQueue(queue);
		}
		else if (data[0] == '%') //Command
		{
			string cmd = data.Substring(1, 2);

			//Clear
			if (cmd == "CL")
			{
				queue.ClearQueue();
				// Reloads a script holding only an end marker, so the bound queue is left with
				// nothing but an end step.
				queue.LoadString("<contents> <end/> </contents>");
			}

		}
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.touchCount > 0)
		{
			Vector3 pos;

			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// Sends absolute local x and y values joined as "x,y"; Send drops the message
				// until Attached has run.
				pos = gameObject.transform.InverseTransformPoint(targetCamera.ScreenToWorldPoint(Input.GetTouch(0).position));
				Send(Mathf.Abs(pos.x) + "," + Mathf.Abs(pos.y));
			}
		}
	}

	void Send(string data)
	{
		if (!connected) return;
		server.Send(data);
	}
}
