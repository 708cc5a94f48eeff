/// <summary>
/// Pairs a target UI form with an array of content strings.
/// </summary>
public class UpdateUIFormData
{
	public UIFormName uiFormName;

	public string[] content;
}
