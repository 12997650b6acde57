using System;
using System.Linq.Expressions;
using Serialization.Expressions;
using UnityObject = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        Expression<Func<int, int>> expression = x => x * 2 + 1;
        SerializeExpression serializer = Serialize.Create(expression);

        // The engine's part: the copy holds only the stored fields, so its value is rebuilt from them.
        var copy = UnityObject.Instantiate(serializer);
        var rebuilt = (Expression<Func<int, int>>)copy.value;
        Console.WriteLine(rebuilt);

        var compiled = rebuilt.Compile();
        foreach (var arg in args)
            Console.WriteLine(compiled(int.Parse(arg)));

        UnityObject.DestroyImmediate(serializer);
    }
}
