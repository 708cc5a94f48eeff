public enum IPhoneDeviceType
{
	IPhone,
	IPhoneX,
	IPad
}

public enum AdjustDirection
{
	Up,
	Down,
	Left,
	Right
}

public enum BodyType
{
	none,
	head,
	spine1,
	spine2,
	spine3,
	arm1,
	arm2,
	leg1,
	leg2,
	foot
}

public enum UIFormAnimationType
{
	None,
	Popup,
	Slide,
	Fade
}

/// <summary>
/// One per entry of ItemsConfig, in the order of the shop's pack buttons.
/// </summary>
public enum ItemName
{
	Item0,
	Item1,
	Item2,
	Item3,
	Item4,
	Item5
}

public enum VideoAdsType
{
	Vungle,
	UnityAds
}

public enum InterstialAdsType
{
	Admob,
	UnityAds,
	Vungle
}

/// <summary>
/// The online parameters, by the names used in the parameters file.
/// </summary>
public enum DGParamsType
{
	VerifyMode,
	MiniProgram,
	ShowBanner,
	InterCount,
	Inter_Admob,
	Inter_UnityAds,
	Inter_Vungle,
	Video_Vungle,
	Video_UnityAds,
	showIAP
}

public enum ArrowLauncherDirection
{
}

public enum DeviceDiretion
{
}

public enum UIFormName
{
}

public enum UFTimerName
{
}
