/*
 * Tests how Serialize turns expression trees, reflection members, enums and plain values into
 * serializer objects. Families supplies one lambda per node family with the serializer type
 * expected for its body; the theory checks that dispatch and that the wrapped lambda still gives
 * the same result. Other tests check stored fields, the serializers for initializers and bindings,
 * and that destroying a lambda serializer destroys what it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Serialization.Expressions;
using Serialization.Manual;
using Serialization.Manual.Bindings;
using Xunit;

namespace Serialization.Tests
{
    /// <summary>
    /// Each field is written by a different binding kind in memberInit: Field by assignment, Items
    /// by a list binding, Inner by a nested member binding.
    /// </summary>
    public class Holder
    {
        public int Field;
        public List<int> Items = new List<int>();
        public StrongBox<int> Inner = new StrongBox<int>();
    }

    public class SerializeTests
    {
        /// <summary>
        /// Packs a typed lambda, expected serializer type and argument into one theory row; the
        /// generic parameters let the lambda literal compile as an expression tree.
        /// </summary>
        static object[] Row<TArg, TResult>(Expression<Func<TArg, TResult>> lambda, Type serializer, TArg arg)
        {
            return new object[] { lambda, serializer, arg };
        }

        /// <summary>
        /// Shared with RebuildTests; tests index Bindings and Initializers by position, so the
        /// order here matters.
        /// </summary>
        internal static Expression<Func<int, Holder>> memberInit = x => new Holder { Field = x, Items = { x }, Inner = { Value = x } };
        internal static Expression<Func<int, List<int>>> listInit = x => new List<int> { x, 2 };

        // One lambda for each node family, with the serializer that the dispatch table must pick for its body.
        public static IEnumerable<object[]> Families()
        {
            yield return Row<int, int>(x => x * 3, typeof(SerializeExpressionBinary), 2);
            yield return Row<int, long>(x => (long)x, typeof(SerializeExpressionUnary), 2);
            yield return Row<Holder, int>(h => h.Field, typeof(SerializeExpressionMember), new Holder { Field = 4 });
            yield return Row<int, int>(x => Math.Abs(x), typeof(SerializeExpressionMethodCall), -2);
            yield return Row<int, int>(x => x.CompareTo(1), typeof(SerializeExpressionMethodCall), 2);
            yield return Row<int, int>(x => x > 0 ? 1 : 2, typeof(SerializeExpressionConditional), 2);
            yield return Row<int, int>(x => 5, typeof(SerializeExpressionConstant), 2);
            // The body invokes a nested lambda with 3 that also reads the outer parameter, so
            // argument 2 gives 3 + 2 = 5.
            yield return Row<int, int>(x => ((Func<int, int>)(y => y + x))(3), typeof(SerializeExpressionInvocation), 2);
            // The body is itself a lambda, so running it returns a delegate; Run invokes that
            // delegate to reach x.
            yield return Row<int, Func<int>>(x => () => x, typeof(SerializeExpressionLambda), 2);
            yield return Row(listInit, typeof(SerializeExpressionListInit), 2);
            yield return Row(memberInit, typeof(SerializeExpressionMemberInit), 2);
            yield return Row<int, string>(x => new string('a', x), typeof(SerializeExpressionNew), 2);
            yield return Row<int, int[]>(x => new[] { x, 2 }, typeof(SerializeExpressionNewArrayInit), 2);
            yield return Row<int, int[]>(x => new int[x], typeof(SerializeExpressionNewArrayBounds), 2);
            yield return Row<int, int>(x => x, typeof(SerializeExpressionParameter), 2);
            yield return Row<object, bool>(o => o is string, typeof(SerializeExpressionTypeIs), "s");
        }

        /// <summary>
        /// Compiles and calls the lambda with one argument; if the result is a delegate, as for the
        /// nested lambda row, it is called with no arguments so values are compared rather than
        /// delegate instances.
        /// </summary>
        internal static object Run(LambdaExpression lambda, object arg)
        {
            var result = lambda.Compile().DynamicInvoke(arg);
            return result is Delegate ? ((Delegate)result).DynamicInvoke() : result;
        }

        [Theory]
        [MemberData(nameof(Families))]
        public void CreateExpressionDispatchesEachNodeFamily(LambdaExpression lambda, Type serializer, object arg)
        {
            var serialized = Assert.IsType<SerializeExpressionLambda>(Serialize.Create(lambda));

            Assert.IsType(serializer, serialized.lambda);
            // The body serializer's value is the original body node itself, not a rebuilt copy.
            Assert.Same(lambda.Body, serialized.lambda.value);
            Assert.Equal(lambda.Parameters[0].Name, Assert.Single(serialized.parameters).title);
            Assert.Equivalent(Run(lambda, arg), Run((LambdaExpression)serialized.value, arg));
        }

        [Fact]
        public void NullExpressionIsKeptAsSerializeExpressionNull()
        {
            // A null expression still gets a serializer object, whose value is null.
            Assert.Null(Assert.IsType<SerializeExpressionNull>(Serialize.CreateExpression(null)).value);

            Expression<Func<int, int>> call = x => Math.Abs(x);
            // Math.Abs is static, so the call has no target object and obj holds that null
            // serializer instead of a null reference.
            var method = (SerializeExpressionMethodCall)Serialize.CreateExpression(call.Body);
            Assert.IsType<SerializeExpressionNull>(method.obj);
            Assert.Null(method.obj.value);
        }

        [Fact]
        public void ReflectionMembersStoreWhatDescribesThem()
        {
            // These assignments rely on implicit conversions from Type, MethodInfo,
            // ConstructorInfo and Expression to their serializers.
            SerializeType type = typeof(int);
            Assert.Equal(typeof(int).AssemblyQualifiedName, type.fullName);

            SerializeMethodInfo method = typeof(Math).GetMethod("Max", new[] { typeof(int), typeof(int) });
            Assert.Equal("Max", method.methodName);
            Assert.Equal(typeof(Math).AssemblyQualifiedName, method.parentType.fullName);
            // Parameters are stored as the type's short name and the parameter name, e.g. Int32
            // val1 for Max(int, int).
            Assert.Equal(new[] { "Int32 val1", "Int32 val2" }, method.parametersInfo);

            var field = Serialize.Create(typeof(Holder).GetField("Field"));
            Assert.Equal("Field", field.fieldname);
            Assert.Equal(typeof(Holder).AssemblyQualifiedName, field.parentType.fullName);

            SerializeConstructorInfo ctor = typeof(string).GetConstructor(new[] { typeof(char), typeof(int) });
            // Constructors store the runtime name .ctor as their method name.
            Assert.Equal(".ctor", ctor.methodName);
            Assert.Equal(new[] { "Char c", "Int32 count" }, ctor.parametersInfo);

            Assert.IsType<SerializeConstructorInfo>(Serialize.CreateMemberInfo(typeof(Holder).GetConstructor(Type.EmptyTypes)));
            Assert.IsType<SerializeMethodInfo>(Serialize.CreateMemberInfo(typeof(Math).GetMethod("Abs", new[] { typeof(int) })));
            Assert.IsType<SerializeFieldInfo>(Serialize.CreateMemberInfo(typeof(Holder).GetField("Items")));

            SerializeExpression expression = Expression.Constant(1);
            Assert.IsType<SerializeExpressionConstant>(expression);
        }

        [Fact]
        public void CreateMemberInfoOfAPropertyThrows()
        {
            // Properties have no serializer; CreateMemberInfo throws a plain Exception with this
            // message.
            var error = Assert.Throws<Exception>(() => Serialize.CreateMemberInfo(typeof(string).GetProperty("Length")));
            Assert.Equal("Its bad", error.Message);
        }

        [Fact]
        public void EnumsAndValuesAreStored()
        {
            var day = Serialize.CreateEnum(DayOfWeek.Wednesday);
            Assert.Equal(typeof(DayOfWeek).AssemblyQualifiedName, day.type.fullName);
            // DayOfWeek.Wednesday is 3, which is what index holds.
            Assert.Equal(3, day.index);

            var simple = Serialize.CreateValue(42);
            // A plain value is flagged simple and stored as Base64 text in storage1, which must
            // decode to at least one byte.
            Assert.True(simple.storageSimple);
            Assert.NotEmpty(Convert.FromBase64String(simple.storage1));

            var unityObject = Serialize.CreateType(typeof(int));
            var reference = Serialize.CreateValue(unityObject);
            // An engine object is not flagged simple; it goes by reference into storage2.
            Assert.False(reference.storageSimple);
            Assert.Same(unityObject, reference.storage2);
        }

        [Fact]
        public void ElementInitsAndMemberBindingsGetTheirOwnSerializers()
        {
            var init = Serialize.CreateElementInit(((ListInitExpression)listInit.Body).Initializers[0]);
            Assert.Equal("Add", init.method.methodName);
            Assert.IsType<SerializeExpressionParameter>(Assert.Single(init.expressions));

            var bindings = ((MemberInitExpression)memberInit.Body).Bindings.Select(Serialize.CreateMemberBinding).ToArray();

            var assignment = Assert.IsType<SerializeMemberAssignment>(bindings[0]);
            Assert.Equal("Field", ((SerializeFieldInfo)assignment.member).fieldname);
            Assert.IsType<SerializeExpressionParameter>(assignment.expression);

            var list = Assert.IsType<SerializeMemberListBinding>(bindings[1]);
            Assert.Equal("Items", ((SerializeFieldInfo)list.member).fieldname);
            Assert.Equal("Add", Assert.Single(list.args).method.methodName);

            var member = Assert.IsType<SerializeMemberMemberBinding>(bindings[2]);
            Assert.Equal("Inner", ((SerializeFieldInfo)member.member).fieldname);
            Assert.IsType<SerializeMemberAssignment>(Assert.Single(member.args));
        }

        [Fact]
        public void DestroyingASerializerDestroysTheSerializersItHolds()
        {
            Expression<Func<int, int>> lambda = x => x + 1;
            var serialized = (SerializeExpressionLambda)Serialize.Create(lambda);
            var body = (SerializeExpressionBinary)serialized.lambda;
            // Collects every serializer reachable from the lambda serializer of x => x + 1: the
            // body, both operands, the operation and its type, the parameter and its type.
            var held = new UnityEngine.Object[] { body, body.left, body.right, body.operation, body.operation.type, serialized.parameters[0], serialized.parameters[0].type };

            UnityEngine.Object.DestroyImmediate(serialized);

            // A destroyed object compares equal to null through the == operator, so these checks
            // detect destruction without a null reference.
            Assert.True(serialized == null);
            Assert.All(held, x => Assert.True(x == null));
        }
    }
}
