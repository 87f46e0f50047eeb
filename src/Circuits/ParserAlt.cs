/*
 * Turns the token stream from a TokenizerAlt into reverse Polish notation with a shunting-yard
 * pass, then compiles that list into a LINQ expression tree and delegate.
 * ParseToReversePolishNotation must run before any compile call. It stores each method token with
 * the number of arguments it takes and collects the distinct return-type getters of generic
 * methods. NeedsRecompiling compares those getters' current results with the types seen last time,
 * so a caller can rebuild when a generic return type changes. Compiling replays the list on
 * expression stacks, picks an overload from the argument types, and folds calls whose arguments
 * and method are all constant into one constant.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace SeltaVel.Common.Circuits
{
    public class ParserAlt
    {

        public ParserAlt(TokenizerAlt tokenizer)
        {
            _tokenozer = tokenizer;
        }

        /// <summary>
        /// Resets the compiled flag and rebuilds the output list from the tokenizer's current
        /// position, so the tokenizer's string must already be set.
        /// </summary>
        public void ParseToReversePolishNotation()
        {
            _hasBeenCompiled = false;
            _polishReverseNotation = new List<Tuple<MethodToken, int>>();
            // Holds open parentheses, commas, methods and operators that are waiting to be
            // emitted.
            Stack<Token> operatorStack = new Stack<Token>();

            bool lastTokenWasAFunctionalName = false;
            Token token, recoverToken;
            do
            {
                token = _tokenozer.NextToken();
                // A method token must be followed by '('.
                if (lastTokenWasAFunctionalName && token.TokenType != TokenType.OpenParenthesis)
                    throw new ArgumentException("Missing opening parenthesis after function");

                switch (token.TokenType)
                {
                    case TokenType.Property:
                        // Operands go straight to the output with zero arguments.
                        AddTokenToList(token);
                        break;
                    case TokenType.OpenParenthesis:
                        operatorStack.Push(token);
                        break;
                    // Emits pending operators back to the nearest comma or open parenthesis, then
                    // pushes the comma so the closing parenthesis can count the arguments.
                    case TokenType.Comma:
                        while (true)
                        {
                            if (operatorStack.Count == 0)
                            {
                                throw new ArgumentException("Missing opening parenthesis");
                            }
                            recoverToken = operatorStack.Peek();
                            if (recoverToken.TokenType == TokenType.Comma || recoverToken.TokenType == TokenType.OpenParenthesis)
                            {
                                break;
                            }
                            AddTokenToList(recoverToken);
                            operatorStack.Pop();
                        }
                        operatorStack.Push(token);
                        break;

                    // Emits operators down to the matching '(' and counts commas on the way; n
                    // commas mean n+1 arguments, so f(a,b,c) leaves two commas and f gets 3.
                    case TokenType.CloseParenthesis:
                        int commaCount = 0;
                        while (true)
                        {
                            if (operatorStack.Count == 0)
                            {
                                throw new ArgumentException("Missing opening parenthesis");
                            }
                            recoverToken = operatorStack.Peek();
                            if (recoverToken.TokenType == TokenType.Comma)
                                commaCount++;
                            else if (recoverToken.TokenType == TokenType.OpenParenthesis)
                            {
                                operatorStack.Pop();
                                break;
                            }
                            else
                                AddTokenToList(recoverToken);
                            operatorStack.Pop();
                        }

                        // If a method token sits under the '(', the group was its argument list
                        // and the method is emitted with commaCount + 1 arguments; a plain
                        // grouping parenthesis emits nothing more.
                        if (operatorStack.Count > 0)
                        {
                            recoverToken = operatorStack.Peek();
                            if (recoverToken.TokenType == TokenType.Method)
                            {
                                operatorStack.Pop();
                                MethodToken methodToken = (MethodToken)recoverToken;
                                AddTokenToList(methodToken, commaCount + 1);
                            }
                        }
                        break;

                    // Flushes the remaining operators; a leftover '(' or comma means a parenthesis
                    // was never closed.
                    case TokenType.EndOfString:
                        while (true)
                        {
                            if (operatorStack.Count == 0)
                                break;
                            recoverToken = operatorStack.Peek();
                            if (recoverToken.TokenType == TokenType.OpenParenthesis || recoverToken.TokenType == TokenType.Comma)
                                throw new ArgumentException("Missing closing parenthesis");
                            AddTokenToList(recoverToken);
                            operatorStack.Pop();
                        }
                        break;

                    // Emits everything pushed since the matching first half, then swaps that first
                    // half on the stack for the whole ternary operator token, which is later
                    // emitted with three arguments.
                    case TokenType.TernaryOperatorSecondHalf:
                        TernaryOperatorSecondHalf _secondHalfToken = (TernaryOperatorSecondHalf)token;

                        while (true)
                        {
                            if (operatorStack.Count == 0)
                            {
                                throw new System.ArgumentException("Missing first half of ternary operator");
                            }
                            recoverToken = operatorStack.Peek();
                            if (recoverToken.TokenType == TokenType.TernaryOperatorFirstHalf)
                            {
                                var correctHalf = (TernaryOperatorFirstHalf)recoverToken;
                                // Pairing is by reference to the first half linked to this second
                                // half, so nested ternaries close their own first half; a first
                                // half that does not match is emitted like an operator.
                                if (_secondHalfToken.FirstHalf == correctHalf)
                                {
                                    operatorStack.Pop();
                                    operatorStack.Push(correctHalf.TernaryOperator);
                                    break;
                                }
                            }
                            AddTokenToList(recoverToken);
                            operatorStack.Pop();
                        }
                        break;

                    // Every other token kind, including methods and operators, is treated as a
                    // PrecedenceToken here.
                    default:
                        PrecedenceToken op1 = ((PrecedenceToken)token);
                        while (true)
                        {
                            if (operatorStack.Count == 0) break;
                            recoverToken = operatorStack.Peek();
                            if (recoverToken.TokenType == TokenType.OpenParenthesis || recoverToken.TokenType == TokenType.Comma)
                            {
                                break;
                            }
                            PrecedenceToken op2 = recoverToken as PrecedenceToken;
                            // The stack top is emitted only when its Precedence value is lower, or
                            // equal with a left-associative incoming token, so lower values bind
                            // more tightly; with top 1 and incoming 2 the top is emitted first.
                            if (op2.Precedence > op1.Precedence || (op2.Precedence == op1.Precedence && op1.RightAssociative))
                            {
                                break;
                            }

                            AddTokenToList(recoverToken);
                            operatorStack.Pop();
                        }
                        operatorStack.Push(token);
                        break;
                }
                // Remembered so the next token can be checked for the required '('.
                lastTokenWasAFunctionalName = token.TokenType == TokenType.Method;
            } while (token.TokenType != TokenType.EndOfString);

            // The set drops duplicate getters; delegate equality compares target and method, so
            // one getter bound on one instance is kept once even if several overloads share it.
            HashSet<Func<Type>> typeGetters = new HashSet<Func<Type>>();

            foreach (Tuple<MethodToken, int> methodCount in _polishReverseNotation)
            {
                MethodToken methodToken = methodCount.Item1;
                // Every candidate overload of each method token is checked, not only the one
                // chosen later at compile time.
                for (int i = 0; i < methodToken.Methods.Count; i++)
                {
                    MethodDescription methodDescription = methodToken.Methods[i];
                    if (methodDescription.HasReturnTypeGetter)
                    {
                        typeGetters.Add(methodDescription.GetReturnType);
                    }
                }
            }
            

            int typeGetterCount = 0;
            // These are parallel arrays: each getter is paired with the type it returned at the
            // last NeedsRecompiling check, starting as null.
            _genericMethodsTypeGetters = new Func<Type>[typeGetters.Count];
            _previousTypes = new Type[typeGetters.Count];
            foreach (Func<Type> typeGetter in typeGetters)
            {
                _genericMethodsTypeGetters[typeGetterCount] = typeGetter;
                _previousTypes[typeGetterCount] = null;
                typeGetterCount++;
            }
        }
                
        /// <summary>
        /// Only method tokens may enter the output; anything else, such as a stray parenthesis,
        /// raises an ArgumentException naming the token.
        /// </summary>
        private void AddTokenToList(Token token, int argumentCount)
        {
            if (token as MethodToken != null)
            {
                _polishReverseNotation.Add(new Tuple<MethodToken, int>((MethodToken)token, argumentCount));
            }
            else
            {
                throw new System.ArgumentException("Invalid expression. Trying to add invalid token ("+ token.Name + ") to method token list");
            }
        }

        /// <summary>
        /// Maps token kind to arity: properties take 0, object properties and unary operators 1,
        /// binary operators 2, ternary operators 3, and any other kind 0.
        /// </summary>
        private void AddTokenToList(Token token)
        {
            switch (token.TokenType)
            {
                case TokenType.Property:
                    AddTokenToList(token, 0);
                    break;
                case TokenType.ObjectProperty:
                    AddTokenToList(token, 1);
                    break;
                case TokenType.UnaryOperator:
                    AddTokenToList(token, 1);
                    break;
                case TokenType.BinaryOperator:
                    AddTokenToList(token, 2);
                    break;
                case TokenType.TernaryOperator:
                    AddTokenToList(token, 3);
                    break;
                default:
                    AddTokenToList(token, 0);
                    break;
            }
        }

        /// <summary>
        /// Before the first compile this always returns true. Afterwards it calls every getter,
        /// records each changed type, and returns true if any changed, so a given change is
        /// reported only once.
        /// </summary>
        public bool NeedsRecompiling()
        {
            if (!_hasBeenCompiled) return true;
            if (_previousTypes == null || _genericMethodsTypeGetters == null) return true;
            bool needsRecompiling = false;
            for (int i = 0; i < _genericMethodsTypeGetters.Length; i++)
            {
                if (_genericMethodsTypeGetters[i]() != _previousTypes[i])
                {
                    needsRecompiling = true;
                    _previousTypes[i] = _genericMethodsTypeGetters[i]();
                }
            }
            return needsRecompiling;
        }

        /// <summary>
        /// Each output entry pops its argument count from three parallel stacks, filling from the
        /// last argument back so the arguments keep their source order.
        /// </summary>
        private Expression CompileToExpression(out Type outputType)
        {
            _hasBeenCompiled = true;
            Stack<Expression> expressionStack = new Stack<Expression>();
            Stack<Type> argTypes = new Stack<Type>();
            Stack<bool> isConstant = new Stack<bool>();
            foreach (Tuple<MethodToken, int> methodCount in _polishReverseNotation)
            {
                MethodToken methodToken = methodCount.Item1;
                int numArgs = methodCount.Item2;
                bool allArgumentsConstant = true;
                Expression[] arguments = new Expression[numArgs];
                Type[] typesOfArguments = new Type[numArgs];
                for (int i = numArgs - 1; i >= 0; i--)
                {
                    arguments[i] = expressionStack.Pop();
                    typesOfArguments[i] = argTypes.Pop();
                    allArgumentsConstant &= isConstant.Pop();
                }
                // The overload is chosen from the actual argument types, and the returned
                // MethodInfo's return type becomes the type pushed for this result.
                MethodDescription method = methodToken.SelectOverload(typesOfArguments, out MethodInfo methodInfo);
                allArgumentsConstant &= method.IsConstant;
                Type currRetType = methodInfo.ReturnType;
                // The target instance is embedded as a constant typed by its runtime type, so
                // instance methods are called on that object.
                Expression newCall = Expression.Call(Expression.Constant(method.TargetInstance, method.TargetInstance.GetType()), methodInfo, arguments);
                if (allArgumentsConstant)
                {
                    // Constant folding: the subtree is compiled and run now, and its value
                    // replaces the call. For example, 2+3 becomes the constant 5 when both
                    // literals and the + method are marked constant.
                    newCall = Expression.Constant(Expression.Lambda(newCall).Compile().DynamicInvoke(), currRetType);
                }
                expressionStack.Push(newCall);
                argTypes.Push(currRetType);
                isConstant.Push(allArgumentsConstant);
            }

            // The last remaining expression is the whole result; with an empty output list, Pop
            // throws InvalidOperationException.
            Expression outputExpression = expressionStack.Pop();
            Type outputTypeUnpacked = argTypes.Pop();

            outputType = outputTypeUnpacked;
            return outputExpression;
        }

        /// <summary>
        /// The delegate is untyped, so callers use outputType to know what invoking it yields.
        /// </summary>
        public Delegate CompileToFunc(out Type outputType)
        {
            Expression outputExpression = CompileToExpression(out outputType);
            return Expression.Lambda(outputExpression).Compile();
        }

        /// <summary>
        /// Compiles the expression as a parameterless Action and discards the output type.
        /// </summary>
        public Action CompileToAction()
        {
            Expression outputExpression = CompileToExpression(out Type _);
            return Expression.Lambda<Action>(outputExpression).Compile();
        }

        /// <summary>
        /// Only makes the next NeedsRecompiling return true; the parsed list is kept.
        /// </summary>
        public void Clear()
        {
            _hasBeenCompiled = false;
        }

        /// <summary>
        /// Each entry pairs a method token with the number of arguments it pops at compile time.
        /// </summary>
        private List<Tuple<MethodToken, int>> _polishReverseNotation = new List<Tuple<MethodToken, int>>();
        private TokenizerAlt _tokenozer;
        private bool _hasBeenCompiled = false;
        private Func<Type>[] _genericMethodsTypeGetters;
        private Type[] _previousTypes;
    }
}
