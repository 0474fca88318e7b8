// Stand-in: five scripts say `using DS;` and use nothing from it.
namespace DS { }
