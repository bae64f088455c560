// The first commit's NUnit tests (tests/ValteRen.Tests) reach internal classes such as clsQueryJoinObject.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ValteRen.Tests")]
