/// <summary>
/// Index of each menu panel in UIMenuController.panels.
/// </summary>
public enum PanelEnum
{
	BaseButtonsPanel = 0,
	ChestPanel,
	LevelsPanel,
	LevelStartPanel,
	ShopPanel,
	AchievementsPanel,
	LoadingPanel
}
