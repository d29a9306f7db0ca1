// Stand-in for the native Android dialogue and the platform share sheet (devices): both print; the host answers the open dialogue.
using System;

public class AndroidNativeDialogueData
{
	public string _Title;
	public string _Message;
	public string _ButtonPositive;
	public string _ButtonNegative;
	public Action _PositiveResponse;
	public Action _NegativeResponse;
}

public static class AndroidNativeDialogue
{
	public static AndroidNativeDialogueData Open;

	public static void CreateNewDialogue(AndroidNativeDialogueData pData)
	{
		Open = pData;
		Console.WriteLine("[Dialogue] " + pData._Title + ": " + pData._Message + " [" + pData._ButtonPositive + "] [" + pData._ButtonNegative + "]");
	}

	public static void Answer(bool pbYes)
	{
		AndroidNativeDialogueData lData = Open;
		if(lData == null)	return;
		Open = null;
		Console.WriteLine("[Dialogue] answered " + (pbYes ? lData._ButtonPositive : lData._ButtonNegative));
		Action lResponse = pbYes ? lData._PositiveResponse : lData._NegativeResponse;
		if(lResponse != null)
			lResponse();
	}
}

public static class NativeShare
{
	/// <summary>
	/// Only prints the title and text; no share sheet opens as on a device.
	/// </summary>
	public static void Share(string pTitle, string pText)
	{
		Console.WriteLine("[Share] " + pTitle + ": " + pText);
	}
}
