/*
 * Checks that serializers survive UnityObject.Instantiate, which copies only public instance
 * fields that are not marked NonSerialized and not typed object. Each test builds a serializer
 * with Serialize, copies it, and compares the copy's value with the source: expression trees by
 * shape and by running them, reflection members and enums by equality, and plain values by
 * content.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Serialization.Expressions;
using Xunit;
using UnityObject = UnityEngine.Object;

namespace Serialization.Tests
{
    // UnityObject.Instantiate is the engine's copy: it holds the stored fields alone, so `value` is rebuilt by Getter().
    public class RebuildTests
    {
        /// <summary>
        /// Reuses the node-family rows, so each family's serializer is copied both on its own and
        /// inside a whole lambda.
        /// </summary>
        [Theory]
        [MemberData(nameof(SerializeTests.Families), MemberType = typeof(SerializeTests))]
        public void CopiedExpressionIsRebuiltForEachNodeFamily(LambdaExpression lambda, Type serializer, object arg)
        {
            var serialized = (SerializeExpressionLambda)Serialize.Create(lambda);

            // Copies only the body serializer; the rebuilt node must be a new instance with the
            // same node type, result type and printed form.
            var body = UnityObject.Instantiate(serialized.lambda).value;
            Assert.NotSame(lambda.Body, body);
            Assert.Equal(lambda.Body.NodeType, body.NodeType);
            Assert.Equal(lambda.Body.Type, body.Type);
            Assert.Equal(lambda.Body.ToString(), body.ToString());

            // Results are compared with Equivalent because rows such as the list and member
            // initializers return new objects on every call.
            var rebuilt = (LambdaExpression)UnityObject.Instantiate(serialized).value;
            Assert.NotSame(lambda, rebuilt);
            Assert.Equivalent(SerializeTests.Run(lambda, arg), SerializeTests.Run(rebuilt, arg));
        }

        [Fact]
        public void CopiedMembersAndValuesAreRebuilt()
        {
            var field = typeof(Holder).GetField("Field");
            var ctor = typeof(Holder).GetConstructor(Type.EmptyTypes);
            Assert.Equal(typeof(Holder), UnityObject.Instantiate(Serialize.Create(typeof(Holder))).value);
            Assert.Equal(field, UnityObject.Instantiate(Serialize.Create(field)).value);
            Assert.Equal(ctor, UnityObject.Instantiate(Serialize.CreateConstructorInfo(ctor)).value);
            Assert.Equal(DayOfWeek.Friday, UnityObject.Instantiate(Serialize.CreateEnum(DayOfWeek.Friday)).value);

            var init = ((ListInitExpression)SerializeTests.listInit.Body).Initializers[0];
            var copiedInit = UnityObject.Instantiate(Serialize.CreateElementInit(init)).value;
            Assert.Equal(init.AddMethod, copiedInit.AddMethod);
            Assert.Equal(init.Arguments, copiedInit.Arguments);

            // Bindings are compared by kind, member and printed form, which covers the assignment,
            // list and nested member bindings of memberInit.
            foreach (var binding in ((MemberInitExpression)SerializeTests.memberInit.Body).Bindings)
            {
                var copied = UnityObject.Instantiate(Serialize.CreateMemberBinding(binding)).value;
                Assert.Equal(binding.BindingType, copied.BindingType);
                Assert.Equal(binding.Member, copied.Member);
                Assert.Equal(binding.ToString(), copied.ToString());
            }
        }

        [Fact]
        public void CopiedMethodAndConstructorFindTheStoredOverload()
        {
            // Max has int and double overloads with the same name, so each copy must resolve the
            // one whose parameter types were stored.
            var max = typeof(Math).GetMethod("Max", new[] { typeof(int), typeof(int) });
            Assert.Equal(max, UnityObject.Instantiate(Serialize.Create(max)).value);
            var maxDouble = typeof(Math).GetMethod("Max", new[] { typeof(double), typeof(double) });
            Assert.Equal(maxDouble, UnityObject.Instantiate(Serialize.Create(maxDouble)).value);
            // a.Count() on an int[] binds to the generic Enumerable.Count<int>, so this checks
            // that a constructed generic method is found again.
            var count = ((MethodCallExpression)((Expression<Func<int[], int>>)(a => a.Count())).Body).Method;
            Assert.Equal(count, UnityObject.Instantiate(Serialize.Create(count)).value);

            foreach (var ctor in new[] { typeof(Exception).GetConstructor(new[] { typeof(string) }), typeof(Exception).GetConstructor(new[] { typeof(string), typeof(Exception) }) })
                Assert.Equal(ctor, UnityObject.Instantiate(Serialize.CreateConstructorInfo(ctor)).value);
        }

        [Fact]
        public void CopiedValueIsRebuilt()
        {
            var array = new[] { 1, 2 };
            // The copied array must hold the same elements but be a new array, so it was rebuilt
            // from stored data.
            var plain = UnityObject.Instantiate(Serialize.CreateValue(array)).value;
            Assert.Equal(array, plain);
            Assert.NotSame(array, plain);

            var unityObject = Serialize.CreateType(typeof(int));
            // An engine object held as a value keeps its reference through the copy.
            Assert.Same(unityObject, UnityObject.Instantiate(Serialize.CreateValue(unityObject)).value);

            Assert.Null(UnityObject.Instantiate(Serialize.CreateValue(null)).value);
            Assert.Null(UnityObject.Instantiate(Serialize.CreateExpression(null)).value);
        }
    }
}
