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

/// <summary>
/// Works out an expression whose calls and variables the caller resolves: "?Name[arg, arg]" goes to
/// the functions callback as a Function whose argumentsObject hold the arguments already worked
/// out, "_$Name" goes to the variables callback as its name; each is replaced by the callback's
/// result, and RPNCalc computes the arithmetic that is left.
/// </summary>
public class FunctionExtension
{
	private Action<CallbackResult> _functionsCallback;
	private Action<CallbackResult> _variablesCallback;
	private string _expression = string.Empty;

	public void setFunctionsCallback(Action<CallbackResult> callback)
	{
		_functionsCallback = callback;
	}

	public void setVariablesCallback(Action<CallbackResult> callback)
	{
		_variablesCallback = callback;
	}

	/// <summary>
	/// Keeps the expression for calculate; false when its square brackets do not pair up.
	/// </summary>
	public bool parse(string expression)
	{
		_expression = expression;
		int depth = 0;
		foreach (char c in expression)
		{
			depth += c == '[' ? 1 : c == ']' ? -1 : 0;
			if (depth < 0)
				return false;
		}
		return depth == 0;
	}

	/// <summary>
	/// The result is the number the expression gives, or the text left after the calls and
	/// variables were replaced when that is not arithmetic.
	/// </summary>
	public FunctionResult calculate()
	{
		FunctionResult res = new FunctionResult();
		res.result = Compute(Replace(_expression));
		return res;
	}

	private string Compute(string text)
	{
		RPNCalc rpn = new RPNCalc();
		return rpn.parse(text) ? rpn.calculateResult().ToString() : text;
	}

	private string Replace(string text)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		int i = 0;
		while (i < text.Length)
		{
			if (text[i] == '?' && text.IndexOf('[', i) > i)
			{
				int open = text.IndexOf('[', i);
				int close = Closing(text, open);
				Function func = new Function();
				func.name = func.method = text.Substring(i + 1, open - i - 1).Trim();
				func.arguments = text.Substring(open + 1, close - open - 1);
				func.body = text.Substring(i, close - i + 1);
				foreach (string arg in SplitArguments(func.arguments))
				{
					FunctionObject argument = new FunctionObject();
					argument.body = Compute(Replace(arg));
					func.argumentsObject.Add(argument);
					func.allObjects.Add(argument);
				}
				sb.Append(Call(_functionsCallback, func));
				i = close + 1;
			}
			else if (text[i] == '_' && i + 1 < text.Length && text[i + 1] == '$')
			{
				int end = i + 2;
				while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
					end++;
				sb.Append(Call(_variablesCallback, text.Substring(i, end - i)));
				i = end;
			}
			else
			{
				sb.Append(text[i]);
				i++;
			}
		}
		return sb.ToString();
	}

	private string Call(Action<CallbackResult> callback, object data)
	{
		CallbackResult result = new CallbackResult();
		result.target = this;
		result.data = data;
		if (callback != null)
			callback(result);
		return result.functionResult.result;
	}

	/// <summary>
	/// Index of the ']' that closes the '[' at open, or the last index when none does.
	/// </summary>
	private static int Closing(string text, int open)
	{
		int depth = 0;
		for (int i = open; i < text.Length; i++)
		{
			depth += text[i] == '[' ? 1 : text[i] == ']' ? -1 : 0;
			if (depth == 0)
				return i;
		}
		return text.Length - 1;
	}

	/// <summary>
	/// Splits at the commas that are outside any inner brackets.
	/// </summary>
	private static List<string> SplitArguments(string arguments)
	{
		List<string> list = new List<string>();
		int depth = 0, start = 0;
		for (int i = 0; i < arguments.Length; i++)
		{
			char c = arguments[i];
			depth += (c == '[' || c == '(') ? 1 : (c == ']' || c == ')') ? -1 : 0;
			if (c == ',' && depth == 0)
			{
				list.Add(arguments.Substring(start, i - start));
				start = i + 1;
			}
		}
		if (arguments.Trim().Length > 0)
			list.Add(arguments.Substring(start));
		return list;
	}
}
