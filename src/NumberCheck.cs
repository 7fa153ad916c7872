/// <summary>
/// Reports whether a string converts to an int, uint or float through System.Convert, and treats
/// any exception, such as bad format or overflow, as false.
/// </summary>
class NumberCheck
{
	public static bool IsInt32(string oText)
	{ 
		try
		{ 
			System.Convert.ToInt32 (oText);
			return true;
		}
		catch
		{ 
			return false;
		} 
	} 
	
	public static bool IsUint32(string oText)
	{ 
		try
		{
			System.Convert.ToUInt32 (oText);
			return true;
		}
		catch
		{
			return false;
		} 
	} 
	
	public static bool IsFloat(string oText)
	{
		try
		{ 
			System.Convert.ToSingle (oText);
			return true;
		}
		catch
		{ 
			return false;
		} 
	} 
}
