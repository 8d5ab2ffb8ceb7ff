/*
 * Evaluates arithmetic expressions given as strings, with numbers, named variables, binary
 * operators and functions such as sin, max and log. parse normalizes the text by dropping spaces
 * and putting a zero before a leading sign. It then splits the text into tokens, reorders them
 * into postfix with the shunting-yard method, and links every operator item to the items it takes
 * as operands. calculateResult then walks the postfix list once, so each operator reads values
 * already computed for its operands. parse must succeed before setVariable or calculateResult are
 * of use, and parse clears the shared item lists, so one instance holds one expression at a time.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rpn Calculator
/// 
/// Usage example:
/// RPNCalc c = new RPNCalc();
/// if(!c.parse("10+11")){
///		Debug.Log("Error!");
/// }
/// else{
///		double value = c.calculateResult();
///		Debug.Log("Result is: " + value.ToString());
/// }
/// 
/// </summary>

public class RPNCalc
{
	// Возможные мат. операторы
	public enum OperatorPriority
	{
		/// <summary>
		/// Binding strength used by rpnTransform: a higher number binds tighter. Several names
		/// share one value, so a value cannot tell which operator it came from. Brackets, numbers
		/// and variables all carry 0.
		/// </summary>
		OperatorAddPrior 			= 1,
		OperatorSubPrior 			= 1,
		OperatorMultPrior 			= 2,
		OperatorDivPrior 			= 2,
		OperatorModPrior 			= 2,
		OperatorPowPrior 			= 3,
		OperatorSqrtPrior 			= 3,
		OperatorRootPrior 			= 3,
		OperatorBrackLPrior 		= 0,
		OperatorBrackRPrior 		= 0,
		
		OperatorSinPrior			= 4,
		OperatorMaxPrior			= 4,
		OperatorMinPrior			= 4,
		OperatorAbsPrior			= 4,
		OperatorLnPrior 			= 4,
		OperatorLgPrior 			= 4,
		OperatorLogPrior			= 4,
	}
	
	/// <summary>
	/// Grouping: DirectionRight (0) marks operators grouped left to right, and DirectionLeft (1)
	/// marks those grouped right to left, such as ^ and the named functions.
	/// </summary>
	public enum DirectionOfCalc
	{
		DirectionRight,
		DirectionLeft
	}
	
	/// <summary>
	/// How many operand items setPointersToArguments attaches to an operator. Brackets take none.
	/// max, min, log and the binary operators take two; sqrt, sin, abs, ln and lg take one.
	/// </summary>
	public enum OperatorArgCount
	{
		OperatorAddArgCount			= 2,
		OperatorSubArgCount			= 2,
		OperatorMultArgCount		= 2,
		OperatorDivArgCount			= 2,
		OperatorModArgCount			= 2,
		OperatorPowArgCount			= 2,
		OperatorRootArgCount		= 2,
		OperatorBrackLArgCount		= 0,
		OperatorBrackRArgCount		= 0,
		
		OperatorSinArgCount			= 1,
		OperatorMaxArgCount			= 2,
		OperatorMinArgCount			= 2,
		OperatorSqrtArgCount 		= 1,
		OperatorAbsArgCount			= 1,
		OperatorLnArgCount 			= 1,
		OperatorLgArgCount 			= 1,
		OperatorLogArgCount			= 2,
	}
	
	/// <summary>
	/// Only two distinct values exist here, copied from DirectionOfCalc. rpnTransform therefore
	/// treats every member equal to OperatorAddDirect as left-to-right and every member equal to
	/// OperatorPowDirect as right-to-left, whatever its name.
	/// </summary>
	public enum OperatorDirection
	{
		OperatorAddDirect 			= DirectionOfCalc.DirectionRight,
		OperatorSubDirect			= DirectionOfCalc.DirectionRight,
		OperatorMultDirect			= DirectionOfCalc.DirectionRight,
		OperatorDivDirect			= DirectionOfCalc.DirectionRight,
		OperatorModDirect			= DirectionOfCalc.DirectionRight,
		OperatorPowDirect			= DirectionOfCalc.DirectionLeft,
		OperatorRootDirect			= DirectionOfCalc.DirectionRight,
		OperatorBrackLDirect		= DirectionOfCalc.DirectionRight,
		OperatorBrackRDirect		= DirectionOfCalc.DirectionRight,
		
		OperatorSinDirect			= DirectionOfCalc.DirectionLeft,
		OperatorMaxDirect			= DirectionOfCalc.DirectionLeft,
		OperatorMinDirect			= DirectionOfCalc.DirectionLeft,
		OperatorAbsDirect			= DirectionOfCalc.DirectionLeft,
		OperatorSqrtDirect 			= DirectionOfCalc.DirectionLeft,
		OperatorLnDirect 			= DirectionOfCalc.DirectionLeft,
		OperatorLgDirect 			= DirectionOfCalc.DirectionLeft,
		OperatorLogDirect			= DirectionOfCalc.DirectionLeft,
	}
	
	/// <summary>
	/// Receives operand values in their source order; for 7-2 the list is [7, 2]. Each
	/// implementation checks the count and, on a mismatch, logs a message and returns 0.0.
	/// </summary>
	public delegate double OperatorFunction(List<double> arguments);
	
	/// <summary>
	/// One entry of _mapOperator: the data parseExpToArray copies onto an operator token.
	/// </summary>
	public class RPNItemMap
	{
		public RPNItemMap(OperatorPriority _prior, OperatorFunction _func, OperatorArgCount _argCount, OperatorDirection _direct)
		{
			prior = _prior;
			func = _func;
			argCount = _argCount;
			direct = _direct;
		}
		
		public OperatorPriority prior;
		public OperatorFunction func;
		public OperatorArgCount argCount;
		public OperatorDirection direct;
	}
	
	public enum RPNItemType
	{
		TypeNumber,
		TypeOperator,
		TypeVariable
	}
	
	/// <summary>
	/// Serves both as a token and as a node of the evaluation tree. value holds a literal, a
	/// variable's value from setVariable, or an operator's last computed result. arguments holds
	/// the operand items attached by setPointersToArguments.
	/// </summary>
	public class RPNItem
	{
		/// <summary>
		/// arguments starts empty and is filled only for operator items.
		/// </summary>
		public RPNItem()
		{
			arguments = new List<RPNItem>();
		}
		
		public string 					strValue;
		public double 					value;
		public RPNItemType 				type;
		public List<RPNItem> 			arguments;
		public OperatorArgCount 		argCount;
		public OperatorPriority 		operPrior;
		public OperatorFunction 		function;
		public OperatorDirection 		calcDirection;
	}
	
	// Конструктор
	public RPNCalc()
	{
		_expressionOrig = _expressionRPN = String.Empty;
		_result = 0;
		
		origItems = new List<RPNItem>();
		rpnItems = new List<RPNItem>();
		variables = new List<RPNItem>();
		_mapOperator = new Dictionary<string, RPNItemMap>();
		// The map must be filled before any parse, because tokenizing uses it to recognize
		// operator names.
		initMap();
	}
	
	// mParseMethods:
	public bool parse(string expression = "")
	{
		// Drops everything from an earlier parse. The list returned by getVariables is the same
		// object, so it is emptied here too.
		_expressionRPN = string.Empty;
		_result = 0.0;
		origItems.Clear();
		rpnItems.Clear();
		variables.Clear();
		
		// An empty argument re-parses the stored expression. That text is already space-free and
		// zero-prefixed, so normalizing it again changes nothing.
		if(expression != string.Empty)
		{
			_expressionOrig = expression;
		}
		
		if(_expressionOrig == string.Empty)
		{
			return false;
		}
		
		// Spaces go first so that addZeros sees '(' right before a sign: "( -3)" becomes "(-3)"
		// and then "(0-3)".
		delSpaces();
		addZeros();
		try
		{
			parseExpToArray();
		}
		catch(FormatException)
		{
			return false;
		}
		if(!bracksCountsAreEqual())
		{
			return false;
		}
		rpnTransform();
		if(rpnItems.Count == 0)
		{
			return false;
		}
		saveRPNExpressionAsString();
		savePointersOfVariables();
		// Fails when an operator lacks operands or operands are left unconnected. Examples are
		// "2x" (two operands, no operator) and "2*-3", where the '-' after '*' gets no zero and
		// '*' sees only one operand.
		if(!setPointersToArguments())
		{
			return false;
		}
		// With no operator, the expression must be a single number or variable: "(5)" passes, and
		// calculateResult returns 5.
		if(getCountOfOperators() == 0 && (getCountOfNumbers() + getCountOfVariables() > 1))
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Each occurrence of a variable is its own item, so every item with this name is updated, e.g.
	/// both x items in "x*x". The comparison is case-sensitive, and an unknown name changes
	/// nothing. A variable that is never set stays at 0.
	/// </summary>
	public void setVariable(string name, double value)
	{
		foreach(RPNItem item in variables)
		{
			if(item.strValue == name)
			{
				item.value = value;
			}
		}
	}
	
	// mCalcMethods:
	public double calculateResult()
	{
		// Needs a successful parse. With no operator, the single postfix item is the result, e.g.
		// a variable's current value.
		if(getCountOfOperators() == 0)
		{
			_result = rpnItems[0].value;
			return _result;
		}
		double returnValue = 0;
		// Postfix order puts each operator's operands earlier in this loop, so one pass evaluates
		// the whole tree. Results stay on the items and are recomputed on every call, so
		// setVariable followed by calculateResult needs no new parse.
		for(int i = 0; i != rpnItems.Count; i++)
		{
			if(rpnItems[i].type == RPNItemType.TypeNumber || rpnItems[i].type == RPNItemType.TypeVariable)
				continue;
			
			if(rpnItems[i].type == RPNItemType.TypeOperator)
			{
				List<double> arguments = new List<double>();
				int argCount = rpnItems[i].arguments.Count;
				for(int j = 0; j != rpnItems[i].arguments.Count; j++)
				{
					arguments.Add(rpnItems[i].arguments[j].value);
				}
				rpnItems[i].value = rpnItems[i].function(arguments);
				returnValue = rpnItems[i].value;
			}
			else
			{
			}
		}
		// The last operator in postfix order is the root of the tree, so its value is the result.
		_result = returnValue;
		return _result;
	}
	
	// mGetMethods:
	public double getResult()
	{
		return _result;
	}
	
	/// <summary>
	/// Returns the live list, one item per variable occurrence. Writing an item's value has the
	/// same effect as setVariable for that occurrence.
	/// </summary>
	public List<RPNItem> getVariables()
	{
		return variables;
	}
	
	// Является ли символ разделительным (см. SEPARATORS)
	public bool isSeparator(string symbol)
	{
		// symbol is searched as a substring of SEPARATORS, so callers pass single characters.
		if(SEPARATORS.Contains(symbol) == false)
		{
			return false;
		}
		return true;
	}
	
	// Получение кол-ва чисел в выражении
	public int getCountOfNumbers()
	{
		// An empty origItems means nothing has been tokenized, so the method logs and returns 0.
		if (origItems.Count == 0)
		{
			Debug.Log("RPN Warning! You are trying to get count of numbers, but expression is empty or you not parse him.");
			return 0;
		}
		
		int count = 0;
		foreach(RPNItem item in origItems)
		{
			if(item.type == RPNItemType.TypeNumber)
			{
				count++;
			}
		}
		return count;
	}
	
	// Получение кол-ва операторов в выражении
	public int getCountOfOperators()
	{
		// Counts postfix items, from which matched brackets are gone, so "(2+3)" has one operator.
		if (origItems.Count == 0)
		{
			Debug.Log("RPN Warning! You are trying to get count of operators, but expression is empty or you not parse him.");
			return 0;
		}
		
		int count = 0;
		foreach(RPNItem item in rpnItems)
		{
			if(item.type == RPNItemType.TypeOperator)
			{
				count++;
			}
		}
		return count;
	}
	
	// Получение кол-ва переменных в выражении
	public int getCountOfVariables()
	{
		if (origItems.Count == 0)
		{
			Debug.Log("RPN Warning! You are trying to get count of variables, but expression is empty or you not parse him.");
			return 0;
		}
		
		int count = 0;
		foreach(RPNItem item in origItems)
		{
			if(item.type == RPNItemType.TypeVariable)
			{
				count++;
			}
		}
		return count;
	}
	
	// mPrivateMethods:
	const string SEPARATORS = "+-*= ^()|/&#?,%";
	const char   SYMBOL_COMMA = ',';
	
	/// <summary>
	/// Maps token text to operator data, filled by initMap. Any text found here is treated as an
	/// operator.
	/// </summary>
	Dictionary<string, RPNItemMap> 	_mapOperator;
	/// <summary>
	/// Kept in its normalized form, so parse("") can reuse it and division error logs show that
	/// form.
	/// </summary>
	string 							_expressionOrig;
	/// <summary>
	/// Postfix tokens joined without separators: "2+3*4" becomes "234*+".
	/// </summary>
	string 							_expressionRPN;
	double 							_result;
	
	/// <summary>
	/// Tokens in input order, including bracket items.
	/// </summary>
	List<RPNItem> 					origItems;
	/// <summary>
	/// The same item objects in postfix order, with matched brackets removed; calculateResult
	/// evaluates in this order.
	/// </summary>
	List<RPNItem> 					rpnItems;
	/// <summary>
	/// The variable items from rpnItems, one per occurrence, used by setVariable.
	/// </summary>
	List<RPNItem> 					variables;

	private void initMap()
	{
		// Every binary entry reuses OperatorAddArgCount (2) and the left-to-right
		// OperatorAddDirect, except ^. ^ groups right to left, so 2^3^2 is 2^9 = 512.
		_mapOperator["+"] = 		new RPNItemMap(OperatorPriority.OperatorAddPrior, 						new OperatorFunction(operatorAddFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorAddDirect);
		_mapOperator["-"] = 		new RPNItemMap(OperatorPriority.OperatorAddPrior, 						new OperatorFunction(operatorSubFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorAddDirect);
		_mapOperator["*"] = 		new RPNItemMap(OperatorPriority.OperatorMultPrior, 						new OperatorFunction(operatorMultFunc), 		OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorAddDirect);
		_mapOperator["/"] = 		new RPNItemMap(OperatorPriority.OperatorMultPrior, 						new OperatorFunction(operatorDivFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorAddDirect);
		_mapOperator["%"] = 		new RPNItemMap(OperatorPriority.OperatorMultPrior, 						new OperatorFunction(operatorModFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorAddDirect);
		_mapOperator["^"] = 		new RPNItemMap(OperatorPriority.OperatorPowPrior, 						new OperatorFunction(operatorPowFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorPowDirect);
		// '|' is the root operator: same priority as ^, but grouped left to right.
		_mapOperator["|"] = 		new RPNItemMap(OperatorPriority.OperatorPowPrior, 						new OperatorFunction(operatorRootFunc),			OperatorArgCount.OperatorAddArgCount,		OperatorDirection.OperatorAddDirect);
		
		// Brackets have no function. These entries make parseExpToArray type them as operators,
		// and rpnTransform then handles them by their text.
		_mapOperator["("] = 		new RPNItemMap(OperatorPriority.OperatorBrackLPrior, 					null, 											OperatorArgCount.OperatorBrackLArgCount, 	OperatorDirection.OperatorAddDirect);
		_mapOperator[")"] = 		new RPNItemMap(OperatorPriority.OperatorBrackLPrior, 					null, 											OperatorArgCount.OperatorBrackLArgCount, 	OperatorDirection.OperatorAddDirect);
		
		// Named functions bind tightest (4) and group right to left. In 2*sin(x) the function is
		// pushed above '*', and its bracketed argument is emitted before it, giving 2 x sin *.
		_mapOperator["sin"] =		new RPNItemMap(OperatorPriority.OperatorSinPrior, 						new OperatorFunction(operatorSinFunc), 			OperatorArgCount.OperatorSinArgCount, 		OperatorDirection.OperatorPowDirect);
		
		_mapOperator["max"] =		new RPNItemMap(OperatorPriority.OperatorSinPrior, 						new OperatorFunction(operatorMaxFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorPowDirect);
		_mapOperator["min"] =		new RPNItemMap(OperatorPriority.OperatorSinPrior, 						new OperatorFunction(operatorMinFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorPowDirect);
		// pow and sqrt take priority 3, like ^, instead of the 4 used by the other named
		// functions.
		_mapOperator["pow"] =		new RPNItemMap(OperatorPriority.OperatorPowPrior,						new OperatorFunction(operatorPowFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorPowDirect);

		_mapOperator["sqrt"] =		new RPNItemMap(OperatorPriority.OperatorPowPrior,						new OperatorFunction(operatorSqrtFunc), 		OperatorArgCount.OperatorSinArgCount, 		OperatorDirection.OperatorPowDirect);
		_mapOperator["abs"] =		new RPNItemMap(OperatorPriority.OperatorSinPrior,						new OperatorFunction(operatorAbsFunc), 			OperatorArgCount.OperatorSinArgCount, 		OperatorDirection.OperatorPowDirect);
		
		_mapOperator["ln"] =		new RPNItemMap(OperatorPriority.OperatorSinPrior,						new OperatorFunction(operatorLnFunc), 			OperatorArgCount.OperatorSinArgCount, 		OperatorDirection.OperatorPowDirect);
		_mapOperator["lg"] =		new RPNItemMap(OperatorPriority.OperatorSinPrior,						new OperatorFunction(operatorLgFunc), 			OperatorArgCount.OperatorSinArgCount, 		OperatorDirection.OperatorPowDirect);
		_mapOperator["log"] =		new RPNItemMap(OperatorPriority.OperatorSinPrior,						new OperatorFunction(operatorLogFunc), 			OperatorArgCount.OperatorAddArgCount, 		OperatorDirection.OperatorPowDirect);
	}
	
	private RPNItemMap getItemMap(string str)
	{
		if(_mapOperator.ContainsKey(str))
		{
			return _mapOperator[str];
		}
		return _mapOperator[str];
	}
	
	// Ставит ноль перед минусом/плюсом, если они стоят первыми в выражении (типа "-56+2*(-43+2)")
	private void addZeros()
	{
		// The string grows inside the loop. After an insert, i moves onto the sign itself, whose
		// left neighbour is now '0', so no second zero is added. Only a sign at the start or right
		// after '(' is handled.
		for(int i=0; i<_expressionOrig.Length; i++)
		{
			if(_expressionOrig[i] == '-' || _expressionOrig[i] == '+')
			{
				if(i == 0 || _expressionOrig[i-1] == '(')
				{
					_expressionOrig = _expressionOrig.Insert(i, "0");
				}
			}
		}
	}
	
	// Удаляет пробелы
	private void delSpaces()
	{
		// Only the space character is removed; tabs and other whitespace end up inside variable
		// items.
		_expressionOrig = _expressionOrig.Replace(" ", string.Empty);
	}
	
	// Парсит строку в массив
	private void parseExpToArray()
	{
		int i = 0;
		int szStr = _expressionOrig.Length;
		// Digits and '.' form a number. Commas between function arguments become a closing and an
		// opening bracket, so "max(2,3)" yields the tokens max ( 2 ) ( 3 ).
		while (i<szStr)
		{
			RPNItem item = new RPNItem();
			// A number must start with a digit, so ".5" is tokenized as a variable named .5.
			if(Char.IsDigit(_expressionOrig[i]))
			{
				string itemStrVal = string.Empty;
				while(i<szStr && (Char.IsDigit(_expressionOrig[i]) || _expressionOrig[i] == '.'))
				{
					itemStrVal += _expressionOrig[i];
					i++;
				}
				// InvariantCulture keeps '.' as the decimal point whatever the device locale.
				double itemDoubleVal = Convert.ToDouble(itemStrVal, CultureInfo.InvariantCulture);
				
				item.strValue = itemStrVal;
				item.value = itemDoubleVal;
				item.type = RPNItemType.TypeNumber;
				item.operPrior = OperatorPriority.OperatorBrackLPrior;
				item.calcDirection = OperatorDirection.OperatorAddDirect;
				item.argCount = OperatorArgCount.OperatorBrackLArgCount;
			}
			else if(!Char.IsDigit(_expressionOrig[i]))
			{
				if(_expressionOrig[i] == SYMBOL_COMMA)
				{
					origItems.Add(makeBracketItem(")"));
					origItems.Add(makeBracketItem("("));
					i++;
					continue;
				}
				string itemStrVal = string.Empty;
				// The first character is always taken, even a separator, so '(' or '+' forms its
				// own token. Scanning stops at the next separator or as soon as the text matches
				// an operator. So "sinx" splits into sin and x, while "xy" and "x1" stay single
				// variables.
				while(i<szStr && (isSeparator(_expressionOrig[i].ToString()) == false || itemStrVal.Length == 0))
				{
					itemStrVal += _expressionOrig[i];
					i++;
					if(stringIsOperator(itemStrVal))
					{
						break;
					}
				}
				
				item.strValue = itemStrVal;
				item.value = 0;
				if(stringIsOperator(itemStrVal))
				{
					item.type = RPNItemType.TypeOperator;
					item.operPrior = getOperatorPriority(itemStrVal);
					item.function = getOperatorFunction(itemStrVal);
					item.calcDirection = getOperatorDirection(itemStrVal);
					item.argCount = getOperatorArgCount(itemStrVal);
				}
				else
				{
					// Any other text becomes a variable whose value comes from setVariable.
					item.type = RPNItemType.TypeVariable;
					item.operPrior = OperatorPriority.OperatorBrackLPrior;
					item.calcDirection = OperatorDirection.OperatorAddDirect;
					item.argCount = OperatorArgCount.OperatorBrackLArgCount;
				}
			}
			
			origItems.Add(item);
		}
	}
	
	// Builds a bracket item
	private RPNItem makeBracketItem(string brack)
	{
		// Built from the map like a typed bracket, so rpnTransform cannot tell the two apart.
		RPNItem item = new RPNItem();
		item.strValue = brack;
		item.value = 0;
		item.type = RPNItemType.TypeOperator;
		item.operPrior = getOperatorPriority(brack);
		item.function = getOperatorFunction(brack);
		item.calcDirection = getOperatorDirection(brack);
		item.argCount = getOperatorArgCount(brack);
		return item;
	}
	
	// Equal brackets counts (левых и правых)
	private bool bracksCountsAreEqual()
	{
		// Counts only; order is not checked here. ")1(" passes this check and is then rejected by
		// setPointersToArguments.
		int leftBrackCount = 0;
		int rightBrackCount = 0;
		for(int i=0; i!=origItems.Count; i++)
		{
			if(origItems[i].strValue == "(")
			{
				leftBrackCount++;
			}
			else if(origItems[i].strValue == ")")
			{
				rightBrackCount++;
			}
			else {}
		}
		return leftBrackCount == rightBrackCount;
	}
	
	// Алгоритм Дэйкстры (обратная польская запись: RPN)
	private void rpnTransform()
	{
		// Numbers and variables go straight to output. An operator waits on the stack until an
		// incoming operator pops it: one of lower priority, or of equal priority if the incoming
		// one groups left to right. So 8-3-2 gives 8 3 - 2 - = 3.
		rpnItems.Clear();
		List<RPNItem> stack = new List<RPNItem>();
		int i = 0;
		while(i != origItems.Count)
		{
			string stmp = origItems[i].strValue;
			
			if(	origItems[i].type == RPNItemType.TypeNumber ||
				origItems[i].type == RPNItemType.TypeVariable)
			{
				rpnItems.Add(origItems[i]);
				i++;
			}
			else if(origItems[i].strValue == "(")
			{
				stack.Add(origItems[i]);
				i++;
			}
			else if(origItems[i].strValue == ")")
			{
				// A ')' flushes operators back to the matching '('. Both brackets are dropped and
				// never reach rpnItems.
				while(stack.Count != 0 && stack[stack.Count-1].strValue != "(")
				{
					rpnItems.Add(stack[stack.Count-1]);
					stack.RemoveAt(stack.Count-1);
				}
				if(stack.Count != 0 && stack[stack.Count-1].strValue == "(")
				{
					stack.RemoveAt(stack.Count-1);
				}
				i++;
			}
			else if(stack.Count == 0)
			{
				stack.Add(origItems[i]);
				i++;
			}
			else if(origItems[i].calcDirection == OperatorDirection.OperatorAddDirect && stack[stack.Count-1].operPrior < origItems[i].operPrior ||
			        origItems[i].calcDirection == OperatorDirection.OperatorPowDirect && stack[stack.Count-1].operPrior <= origItems[i].operPrior)
			{
				stack.Add(origItems[i]);
				i++;
			}
			else if(origItems[i].calcDirection == OperatorDirection.OperatorAddDirect && stack[stack.Count-1].operPrior >= origItems[i].operPrior ||
			        origItems[i].calcDirection == OperatorDirection.OperatorPowDirect && stack[stack.Count-1].operPrior > origItems[i].operPrior)
			{
				// i is not advanced, so the incoming operator is compared again with the new stack
				// top until it can be pushed.
				rpnItems.Add(stack[stack.Count-1]);
				stack.RemoveAt(stack.Count-1);
			}
			else {}
		}
		// Operators left at the end are emitted top first. An unmatched '(' can also land in
		// rpnItems this way.
		while(stack.Count != 0)
		{
			rpnItems.Add(stack[stack.Count-1]);
			stack.RemoveAt(stack.Count-1);
		}
	}
	
	// saveRPNExpressionAsString:
	private void saveRPNExpressionAsString()
	{
		_expressionRPN = string.Empty;
		for(int i=0; i!=rpnItems.Count; i++)
		{
			_expressionRPN += rpnItems[i].strValue;
		}
	}
	// str is operator?
	private bool stringIsOperator(string str)
	{
		return _mapOperator.ContainsKey(str);
	}
	// get operator priority
	private OperatorPriority getOperatorPriority(string str)
	{
		if(_mapOperator.ContainsKey(str))
		{
			return _mapOperator[str].prior;
		}
		return OperatorPriority.OperatorBrackLPrior;
	}
	// get operator function pointer
	private OperatorFunction getOperatorFunction(string str)
	{
		if(_mapOperator.ContainsKey(str))
		{
			return _mapOperator[str].func;
		}
		return null;
	}
	// get operator direction
	private OperatorDirection getOperatorDirection(string str)
	{
		if(_mapOperator.ContainsKey(str))
		{
			return _mapOperator[str].direct;
		}
		return OperatorDirection.OperatorAddDirect;
	}
	// get operator argument count
	private OperatorArgCount getOperatorArgCount(string str)
	{
		if(_mapOperator.ContainsKey(str))
		{
			return _mapOperator[str].argCount;
		}
		return OperatorArgCount.OperatorBrackLArgCount;
	}
	
	// find & save pointers to variables
	private void savePointersOfVariables()
	{
		for(int i=0; i!=rpnItems.Count; i++)
		{
			if(rpnItems[i].type == RPNItemType.TypeVariable)
			{
				variables.Add(rpnItems[i]);
			}
		}
	}
	
	// set pointers
	private bool setPointersToArguments()
	{
		// Simulates evaluation on a copy of the postfix list. Each operator removes its argCount
		// predecessors from the copy, keeps references to them, and stays as one reduced item. For
		// 2 3 -, the '-' at i=2 takes 2 and then 3, the copy becomes [-], and i resumes at 1.
		List<RPNItem> calcStack = new List<RPNItem>();
		for(int k=0; k!=rpnItems.Count; k++)
		{
			calcStack.Add(rpnItems[k]);
		}
		int i = 0;
		while (i != calcStack.Count)
		{
			if(calcStack[i].type != RPNItemType.TypeOperator)
			{
				i++;
			}
			else
			{
				int argCount = (int)calcStack[i].argCount;
				// Too few items before the operator means a malformed expression: "2*-3" gives 2 *
				// 3 -, with '*' at index 1.
				if(i>=argCount)
				{
					for(int j=0; j < argCount; j++)
					{
						// Each removal shifts the operator and the items before it one place left.
						// So index i-argCount points at the next operand, and arguments are added
						// left to right.
						RPNItem itemPrev = calcStack[i-argCount];
						calcStack[i-j].arguments.Add(itemPrev);
						calcStack.RemoveAt(i-argCount);
					}
					i = i-argCount+1;
				}
				else{
					i++;
					return false;
				}
			}
		}
		// A well-formed expression reduces to exactly one root item; more items mean operands were
		// left without an operator.
		if(calcStack.Count == 1)
		{
			
		}
		else{
			return false;
		}
		return true;
	}
	
	// mOperators
	private double operatorAddFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return arguments[0] + arguments[1];
	}
	private double operatorSubFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return arguments[0] - arguments[1];
	}
	private double operatorMultFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return arguments[0] * arguments[1];
	}
	private double operatorDivFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		// Division by zero logs a message and yields 0 instead of an infinity.
		if(arguments[1] == 0)
		{
			Debug.Log("Error! You can not divide by zero! Check expression string:  " + _expressionOrig);
			return 0.0;
		}
		return arguments[0] / arguments[1];
	}
	private double operatorModFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		// Both operands are truncated to int before %, so 7.9 % 2.5 is 7 % 2 = 1. Any divisor
		// between -1 and 1 counts as zero.
		if((int)arguments[1] == 0)
		{
			Debug.Log("Error! You can not divide by zero! Check expression string:  " + _expressionOrig);
			return 0.0;
		}
		return (int)arguments[0] % (int)arguments[1];
	}
	private double operatorPowFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return Math.Pow(arguments[0], arguments[1]);
	}
	private double operatorRootFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		// The first argument is the value and the second is the degree, e.g. 16|4 = 2.
		return Math.Pow(arguments[0], 1.0 / arguments[1]);
	}
	private double operatorSinFunc(List<double> arguments)
	{
		if(arguments.Count != 1)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		// The argument is in radians.
		return Math.Sin(arguments[0]);
	}
	private double operatorMaxFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return Math.Max(arguments[0], arguments[1]);
	}
	private double operatorMinFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return Math.Min(arguments[0], arguments[1]);
	}
	private double operatorSqrtFunc(List<double> arguments)
	{
		if(arguments.Count != 1)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return Math.Sqrt(arguments[0]);
	}
	private double operatorAbsFunc(List<double> arguments)
	{
		if(arguments.Count != 1)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return Math.Abs(arguments[0]);
	}
	private double operatorLnFunc(List<double> arguments)
	{
		if(arguments.Count != 1)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		// Natural logarithm, e.g. ln(1) = 0.
		return Math.Log(arguments[0], Math.E);
	}
	private double operatorLgFunc(List<double> arguments)
	{
		if(arguments.Count != 1)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		return Math.Log10(arguments[0]);
	}
	private double operatorLogFunc(List<double> arguments)
	{
		if(arguments.Count != 2)
		{
			Debug.Log("RPNCalc: Error! Wrong args count!");
			return 0.0;
		}
		// log(a,b) is the logarithm of a in base b, e.g. log(8,2) = 3.
		return Math.Log(arguments[0], arguments[1]);
	}
}
