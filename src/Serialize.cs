/*
 * Wraps .NET reflection objects (methods, constructors, fields, types), enum values, arbitrary
 * objects and System.Linq.Expressions nodes in Unity ScriptableObject wrapper instances. Each
 * wrapper is made with ScriptableObject.CreateInstance and is handed the source object in its
 * value field. The Create overloads forward to the specific factories, while CreateMemberInfo and
 * CreateMemberBinding pick a factory by the argument's runtime subclass. CreateExpression picks a
 * factory by indexing a table of delegates with the node's NodeType, and each table entry calls
 * one method of the nested Expressions class. That table, filled on first use and kept in a static
 * field, is the only shared state.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using Serialization.Expressions;
using Serialization.Manual;
using Serialization.Manual.Bindings;
using UnityEngine;

public static class Serialize
{

    #region Create Functions

    /// <summary>
    /// These Create overloads are thin aliases: overload resolution on the argument's static type
    /// picks one, and each forwards to its Create* counterpart with no extra checks.
    /// </summary>
    public static SerializeMethodInfo Create(MethodInfo methodInfo)
    {
        return CreateMethodInfo(methodInfo);
    }
    public static SerializeFieldInfo Create(FieldInfo fieldInfo)
    {
        return CreateFieldInfo(fieldInfo);
    }
    public static SerializeType Create(Type type)
    {
        return CreateType(type);
    }
    /// <summary>
    /// This goes through the NodeType dispatch, so a LambdaExpression passed here still gets a
    /// SerializeExpressionLambda rather than a generic wrapper, and null yields the null-node
    /// wrapper.
    /// </summary>
    public static SerializeExpression Create(Expression expression)
    {
        return CreateExpression(expression);
    }

    #endregion

    #region CreateManual

    /// <summary>
    /// Every factory in this region follows the same pattern: ScriptableObject.CreateInstance makes
    /// a new wrapper on each call, and the argument is stored in value as given with no null check,
    /// so a null argument gives a wrapper whose value is null.
    /// </summary>
    public static SerializeElementInit CreateElementInit(ElementInit value)
    {
        SerializeElementInit result = ScriptableObject.CreateInstance<SerializeElementInit>();
        result.value = value;
        return result;
    }

    /// <summary>
    /// The `as` tests pick the factory by runtime subclass; a ConstructorInfo is caught before the
    /// MethodInfo test, and a PropertyInfo, EventInfo, a Type (also a MemberInfo subclass) or a
    /// null argument fails all three tests and reaches the throw.
    /// </summary>
    public static SerializeMemberInfo CreateMemberInfo(MemberInfo value)
    {
        ConstructorInfo ctor = value as ConstructorInfo;
        if (ctor != null)
            return CreateConstructorInfo(ctor);

        MethodInfo method = value as MethodInfo;
        if (method != null)
            return CreateMethodInfo(method);

        FieldInfo field = value as FieldInfo;
        if (field != null)
            return CreateFieldInfo(field);

        // Unsupported member kinds end here with a plain System.Exception, so callers can only
        // catch it as that base type.
        throw new Exception("Its bad");
    }

    public static SerializeMemberAssignment CreateMember_Assignment(MemberAssignment value)
    {
        SerializeMemberAssignment result = ScriptableObject.CreateInstance<SerializeMemberAssignment>();
        result.value = value;
        return result;
    }

    public static SerializeMemberListBinding CreateMember_ListBinding(MemberListBinding value)
    {
        SerializeMemberListBinding result = ScriptableObject.CreateInstance<SerializeMemberListBinding>();
        result.value = value;
        return result;
    }


    public static SerializeMemberMemberBinding CreateMember_MemberBinding(MemberMemberBinding value)
    {
        SerializeMemberMemberBinding result = ScriptableObject.CreateInstance<SerializeMemberMemberBinding>();
        result.value = value;
        return result;
    }

    /// <summary>
    /// MemberAssignment, MemberListBinding and MemberMemberBinding are the binding classes built by
    /// System.Linq.Expressions factory methods; a null binding, or any other subclass, falls
    /// through to the throw.
    /// </summary>
    public static SerializeMemberBinding CreateMemberBinding(MemberBinding value)
    {
        MemberAssignment assignment = value as MemberAssignment;
        if (assignment != null)
            return CreateMember_Assignment(assignment);

        MemberListBinding listBinding = value as MemberListBinding;
        if (listBinding != null)
            return CreateMember_ListBinding(listBinding);

        MemberMemberBinding memberBinding = value as MemberMemberBinding;
        if (memberBinding != null)
            return CreateMember_MemberBinding(memberBinding);

        throw new Exception("Its bad");
    }

    public static SerializeMethodInfo CreateMethodInfo(MethodInfo value)
    {
        SerializeMethodInfo result = ScriptableObject.CreateInstance<SerializeMethodInfo>();
        result.value = value;
        return result;
    }

    public static SerializeConstructorInfo CreateConstructorInfo(ConstructorInfo value)
    {
        SerializeConstructorInfo result = ScriptableObject.CreateInstance<SerializeConstructorInfo>();
        result.value = value;
        return result;
    }

    public static SerializeFieldInfo CreateFieldInfo(FieldInfo value)
    {
        SerializeFieldInfo result = ScriptableObject.CreateInstance<SerializeFieldInfo>();
        result.value = value;
        return result;
    }

    public static SerializeType CreateType(Type value)
    {
        SerializeType result = ScriptableObject.CreateInstance<SerializeType>();
        result.value = value;
        return result;
    }

    /// <summary>
    /// The parameter type is Enum, so an enum value passed here arrives boxed.
    /// </summary>
    public static SerializeEnum CreateEnum(Enum value)
    {
        SerializeEnum result = ScriptableObject.CreateInstance<SerializeEnum>();
        result.value = value;
        return result;
    }

    /// <summary>
    /// Accepts any object, including null and boxed value types, so it serves as the catch-all when
    /// no more specific wrapper applies.
    /// </summary>
    public static SerializeValue CreateValue(object value)
    {
        SerializeValue result = ScriptableObject.CreateInstance<SerializeValue>();
        result.value = value;
        return result;
    }
    #endregion

    #region Expression Creation
    
    /// <summary>
    /// One factory per expression node class; none of them checks NodeType, so Binary, for example,
    /// serves arithmetic, comparison, logical, coalesce, array-index and assignment kinds alike.
    /// They receive the result of an `as` cast from the funcs table.
    /// </summary>
    public static class Expressions
    {
        public static SerializeExpressionBinary Binary(BinaryExpression value)
        {
            SerializeExpressionBinary result = ScriptableObject.CreateInstance<SerializeExpressionBinary>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionMember Member(MemberExpression value)
        {
            SerializeExpressionMember result = ScriptableObject.CreateInstance<SerializeExpressionMember>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionUnary Unary(UnaryExpression value)
        {
            SerializeExpressionUnary result = ScriptableObject.CreateInstance<SerializeExpressionUnary>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionConditional Conditional(ConditionalExpression value)
        {
            SerializeExpressionConditional result = ScriptableObject.CreateInstance<SerializeExpressionConditional>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionConstant Constant(ConstantExpression value)
        {
            SerializeExpressionConstant result = ScriptableObject.CreateInstance<SerializeExpressionConstant>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionInvocation Invocation(InvocationExpression value)
        {
            SerializeExpressionInvocation result = ScriptableObject.CreateInstance<SerializeExpressionInvocation>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionLambda Lambda(LambdaExpression value)
        {
            SerializeExpressionLambda result = ScriptableObject.CreateInstance<SerializeExpressionLambda>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionListInit ListInit(ListInitExpression value)
        {
            SerializeExpressionListInit result = ScriptableObject.CreateInstance<SerializeExpressionListInit>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionMemberInit MemberInit(MemberInitExpression value)
        {
            SerializeExpressionMemberInit result = ScriptableObject.CreateInstance<SerializeExpressionMemberInit>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionMethodCall MethodCall(MethodCallExpression value)
        {
            SerializeExpressionMethodCall result = ScriptableObject.CreateInstance<SerializeExpressionMethodCall>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionNew New(NewExpression value)
        {
            SerializeExpressionNew result = ScriptableObject.CreateInstance<SerializeExpressionNew>();
            result.value = value;
            return result;
        }

        /// <summary>
        /// NewArrayInit and NewArrayBounds both take NewArrayExpression; only the node's NodeType,
        /// as read by the table, decides which of the two wrapper types is made.
        /// </summary>
        public static SerializeExpressionNewArrayInit NewArrayInit(NewArrayExpression value)
        {
            SerializeExpressionNewArrayInit result = ScriptableObject.CreateInstance<SerializeExpressionNewArrayInit>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionNewArrayBounds NewArrayBounds(NewArrayExpression value)
        {
            SerializeExpressionNewArrayBounds result = ScriptableObject.CreateInstance<SerializeExpressionNewArrayBounds>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionParameter Parameter(ParameterExpression value)
        {
            SerializeExpressionParameter result = ScriptableObject.CreateInstance<SerializeExpressionParameter>();
            result.value = value;
            return result;
        }

        public static SerializeExpressionTypeIs TypeIs(TypeBinaryExpression value)
        {
            SerializeExpressionTypeIs result = ScriptableObject.CreateInstance<SerializeExpressionTypeIs>();
            result.value = value;
            return result;
        }
    }

    /// <summary>
    /// The node's NodeType enum value is the array index: for `a + b` the NodeType is Add, whose
    /// entry casts to BinaryExpression and returns a SerializeExpressionBinary. Kinds without an
    /// entry, such as Block, Loop, Switch, Try or Default, leave a null slot, and invoking that
    /// slot throws NullReferenceException.
    /// </summary>
    public static SerializeExpression CreateExpression(Expression value)
    {
        // A null node still yields an instance, so callers always receive a wrapper object rather
        // than null.
        if (value == null)
            return ScriptableObject.CreateInstance<SerializeExpressionNull>();

        return funcs[(int)value.NodeType](value);
    }

    /// <summary>
    /// Backing store for funcs; stays null until the getter first runs.
    /// </summary>
    private static Func<Expression, SerializeExpression>[] _funcs;


    private static Func<Expression, SerializeExpression>[] funcs
    {
        get
        {
            // The table is built on the first read and reused afterwards.
            if (_funcs == null)
            {
                // Sized so that each ExpressionType value used below, IsFalse included, is a valid
                // index; slots not assigned below stay null.
                _funcs = new Func<Expression, SerializeExpression>[85];
                // Each entry casts with `as` to the class the library uses for that NodeType; a
                // node of another class carrying the same NodeType would cast to null, and the
                // wrapper would then hold null.
                _funcs[(int)ExpressionType.Add] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.AddChecked] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.And] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.AndAlso] = x => Expressions.Binary(x as BinaryExpression);
                // ArrayLength is a UnaryExpression while ArrayIndex is a BinaryExpression, so the
                // two array kinds map to different wrappers.
                _funcs[(int)ExpressionType.ArrayLength] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.ArrayIndex] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Call] = x => Expressions.MethodCall(x as MethodCallExpression);
                _funcs[(int)ExpressionType.Coalesce] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Conditional] = x => Expressions.Conditional(x as ConditionalExpression);
                _funcs[(int)ExpressionType.Constant] = x => Expressions.Constant(x as ConstantExpression);
                _funcs[(int)ExpressionType.Convert] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.ConvertChecked] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.Divide] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Equal] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.ExclusiveOr] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.GreaterThan] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.GreaterThanOrEqual] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Invoke] = x => Expressions.Invocation(x as InvocationExpression);
                _funcs[(int)ExpressionType.Lambda] = x => Expressions.Lambda(x as LambdaExpression);
                _funcs[(int)ExpressionType.LeftShift] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.LessThan] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.LessThanOrEqual] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.ListInit] = x => Expressions.ListInit(x as ListInitExpression);
                _funcs[(int)ExpressionType.MemberAccess] = x => Expressions.Member(x as MemberExpression);
                _funcs[(int)ExpressionType.MemberInit] = x => Expressions.MemberInit(x as MemberInitExpression);
                _funcs[(int)ExpressionType.Modulo] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Multiply] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.MultiplyChecked] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Negate] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.UnaryPlus] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.NegateChecked] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.New] = x => Expressions.New(x as NewExpression);
                _funcs[(int)ExpressionType.NewArrayInit] = x => Expressions.NewArrayInit(x as NewArrayExpression);
                _funcs[(int)ExpressionType.NewArrayBounds] = x => Expressions.NewArrayBounds(x as NewArrayExpression);
                _funcs[(int)ExpressionType.Not] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.NotEqual] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Or] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.OrElse] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Parameter] = x => Expressions.Parameter(x as ParameterExpression);
                _funcs[(int)ExpressionType.Power] = x => Expressions.Binary(x as BinaryExpression);
                // Quote, which wraps a nested lambda, is a UnaryExpression and gets the unary
                // wrapper like Convert and Not.
                _funcs[(int)ExpressionType.Quote] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.RightShift] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Subtract] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.SubtractChecked] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.TypeAs] = x => Expressions.Unary(x as UnaryExpression);
                // TypeIs is mapped to TypeBinaryExpression; TypeEqual, which uses the same class,
                // has no entry.
                _funcs[(int)ExpressionType.TypeIs] = x => Expressions.TypeIs(x as TypeBinaryExpression);
                // Assign and the compound assignments that follow are BinaryExpression nodes, so
                // they all share the binary wrapper.
                _funcs[(int)ExpressionType.Assign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.Decrement] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.Increment] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.AddAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.AndAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.DivideAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.ExclusiveOrAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.LeftShiftAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.ModuloAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.MultiplyAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.OrAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.PowerAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.RightShiftAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.SubtractAssign] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.AddAssignChecked] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.MultiplyAssignChecked] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[(int)ExpressionType.SubtractAssignChecked] = x => Expressions.Binary(x as BinaryExpression);
                // The pre- and post-increment and decrement assignments are UnaryExpression nodes
                // and take the unary wrapper.
                _funcs[(int)ExpressionType.PreIncrementAssign] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.PreDecrementAssign] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.PostIncrementAssign] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.PostDecrementAssign] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.OnesComplement] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.IsTrue] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[(int)ExpressionType.IsFalse] = x => Expressions.Unary(x as UnaryExpression);
            }
            // Every later read returns this same array, so all CreateExpression calls share these
            // delegates.
            return _funcs;
        }
    }

    #endregion

}
