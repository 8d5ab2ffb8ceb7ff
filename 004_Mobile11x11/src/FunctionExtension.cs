using System;
using System.Collections.Generic;

public class FunctionResult
{
	public string result;
	
	/// <summary>
	/// Numeric strings convert directly; anything else, e.g. "2+3", is parsed by RPNCalc and its
	/// result converted. A null string converts to 0.
	/// </summary>
	public int toInt()
	{
		int intResult = 0;
		
		try
		{
			intResult = Convert.ToInt32(result);
		}
		catch
		{
			RPNCalc rpn = new RPNCalc();
			rpn.parse(result);
			intResult = Convert.ToInt32(rpn.calculateResult());
		}
		
		return intResult;
	}
	
	/// <summary>
	/// Same fallback as toInt, for values such as "1.5".
	/// </summary>
	public float toFloat()
	{
		float floatResult = 0;
		
		try
		{
			floatResult = Convert.ToSingle(result);
		}
		catch
		{
			RPNCalc rpn = new RPNCalc();
			rpn.parse(result);
			floatResult = Convert.ToSingle(rpn.calculateResult());
		}
		
		return floatResult;
	}
}

public class CallbackResult
{
	public object target;
	public object data;
	public FunctionResult functionResult;
	
	
	/// <summary>
	/// functionResult exists up front so callbacks can assign its result directly.
	/// </summary>
	public CallbackResult()
	{
		target = null;
		data = null;
		functionResult = new FunctionResult();		
	}
}

public class FunctionObject
{
	public ObjectType type;
	public string body;
	public FunctionResult result;
	
	public FunctionObject()
	{
		type = ObjectType.TYPE_VALUE;
		result = new FunctionResult();		
		body = string.Empty;
	}
}

public class Function : FunctionObject
{
		
	public string method;
		
	public string arguments;
		
	public string propertis;
	
	public string name;

	public List<FunctionObject> argumentsObject;
	
	public List<FunctionObject> allObjects;
	
	public Function()
	{
		type = ObjectType.TYPE_FUNCTION;
		method = string.Empty;
		arguments = string.Empty;
		propertis = string.Empty;
		name = string.Empty;
		argumentsObject = new List<FunctionObject>();
		allObjects = new List<FunctionObject>();
	}
	
	/// <summary>
	/// Shares result and both lists with the source, so changes through one copy show in the other.
	/// </summary>
	public Function(Function obj)
	{
		type = obj.type;
		body = obj.body;
		result = obj.result;
		method = obj.method;
		arguments = obj.arguments;
		propertis = obj.propertis;
		name = obj.name;
		argumentsObject = obj.argumentsObject;
		allObjects = obj.allObjects;
	}
}

public class Variable
{
	public string name;
	public string value;
	public Delegate callback;
	public Variable()
	{
		name = string.Empty;
		value = string.Empty;
		callback = null;
	}
}
