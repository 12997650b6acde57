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
    public static SerializeExpression Create(Expression expression)
    {
        return CreateExpression(expression);
    }

    #endregion

    #region CreateManual

    public static SerializeElementInit CreateElementInit(ElementInit value)
    {
        SerializeElementInit result = ScriptableObject.CreateInstance<SerializeElementInit>();
        result.value = value;
        return result;
    }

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

    public static SerializeEnum CreateEnum(Enum value)
    {
        SerializeEnum result = ScriptableObject.CreateInstance<SerializeEnum>();
        result.value = value;
        return result;
    }

    public static SerializeValue CreateValue(object value)
    {
        SerializeValue result = ScriptableObject.CreateInstance<SerializeValue>();
        result.value = value;
        return result;
    }
    #endregion

    #region Expression Creation
    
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

    public static SerializeExpression CreateExpression(Expression value)
    {
        if (value == null)
            return ScriptableObject.CreateInstance<SerializeExpressionNull>();

        return funcs[(int)value.NodeType](value);
    }

    private static Func<Expression, SerializeExpression>[] _funcs;


    private static Func<Expression, SerializeExpression>[] funcs
    {
        get
        {
            if (_funcs == null)
            {
                _funcs = new Func<Expression, SerializeExpression>[85];
                _funcs[0] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[1] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[2] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[3] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[4] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[5] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[6] = x => Expressions.MethodCall(x as MethodCallExpression);
                _funcs[7] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[8] = x => Expressions.Conditional(x as ConditionalExpression);
                _funcs[9] = x => Expressions.Constant(x as ConstantExpression);
                _funcs[10] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[11] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[12] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[13] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[14] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[15] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[16] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[17] = x => Expressions.Invocation(x as InvocationExpression);
                _funcs[18] = x => Expressions.Lambda(x as LambdaExpression);
                _funcs[19] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[20] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[21] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[22] = x => Expressions.ListInit(x as ListInitExpression);
                _funcs[23] = x => Expressions.Member(x as MemberExpression);
                _funcs[24] = x => Expressions.MemberInit(x as MemberInitExpression);
                _funcs[25] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[26] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[27] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[28] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[29] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[30] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[31] = x => Expressions.New(x as NewExpression);
                _funcs[32] = x => Expressions.NewArrayInit(x as NewArrayExpression);
                _funcs[33] = x => Expressions.NewArrayBounds(x as NewArrayExpression);
                _funcs[34] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[35] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[36] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[37] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[38] = x => Expressions.Parameter(x as ParameterExpression);
                _funcs[39] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[40] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[41] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[42] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[43] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[44] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[45] = x => Expressions.TypeIs(x as TypeBinaryExpression);
                _funcs[46] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[49] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[54] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[63] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[64] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[65] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[66] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[67] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[68] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[69] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[70] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[71] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[72] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[73] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[74] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[75] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[76] = x => Expressions.Binary(x as BinaryExpression);
                _funcs[77] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[78] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[79] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[80] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[82] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[83] = x => Expressions.Unary(x as UnaryExpression);
                _funcs[84] = x => Expressions.Unary(x as UnaryExpression);
            }
            return _funcs;
        }
    }

    #endregion

}
