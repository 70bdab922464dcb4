/// <summary>
/// Panel contract: init, show, hide, close, state flag, back-button query, PanelManager assignment.
/// </summary>
public interface IPanel {
	bool IsBackButton();
	void Hide();
	void Close();
	void Show();
	void Init();
	void SetState(bool state);
	void SetManager(PanelManager panelManager);
}
