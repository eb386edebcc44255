// The README's example: the library called as a caller would.
using System;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Collection;
using Intuit.Spc.Foundations.Subsystem.DataAccess.Util.Query;
using Intuit.Spc.Foundations.SubsystemSpecific.DataAccess.Util.Collection;

// Each collection comes from its factory's static CreateInstance and is used only through the
// interface that call returns.
ISpcfDataList<string> list = SpcfDataListFactory.CreateInstance<string>();
list.Add("apples");
list.Add("pears");
Console.WriteLine("list: " + list.Size + " items, the second is " + list.GetItem(1));

ISpcfDataMap<string, int> map = SpcfDataMapFactory.CreateInstance<string, int>();
map.Add("apples", 3);
// The second Add on the same key stores 5; whatever it returns is kept in before and printed as
// the earlier value.
int before = map.Add("apples", 5);
Console.WriteLine("map: apples -> " + map.GetItem("apples") + " (was " + before + ")");

ISpcfDataSet<string> set = SpcfDataSetFactory.CreateInstance<string>();
set.Add("red");
// The repeated add lets the printed Size show how the set treats an item it already holds.
set.Add("red");
Console.WriteLine("set: " + set.Size + " item after adding red twice");

ISpcfTaggedValueDataSet<string> phones = SpcfTaggedValueDataSetFactory.CreateInstance<string>();
((SpcfTaggedValueDataSetImpl<string>)phones).Add(new SpcfTaggedValue<string>("555-1234"));
phones.AddTag("555-1234", "Home");
Console.WriteLine("tagged-value set: home -> " + phones.GetValue("home"));

SpcfBasicPropertyId amount = new SpcfBasicPropertyId("Amount");
SpcfCriteria criteria = new SpcfCriteria(typeof(Invoice));
criteria.AddExpression(SpcfExpression.GreaterThan(amount, 100));
criteria.AddExpression(SpcfExpression.Like(new SpcfBasicPropertyId("Customer"), "A%"));
criteria.AddOrder(new SpcfCriteriaOrder(amount, false));
Console.WriteLine("criteria on " + criteria.CriteriaClass.Name + ": " + criteria.Expressions.Size + " expressions, "
    + criteria.Orders.Size + " order by " + criteria.Orders.Iterator.Next().PropertyName);

SpcfDecimal price = SpcfDecimal.CreateInstance("12.50");
Console.WriteLine("conversion: 12.50 -> \"" + SpcfDynamicEntityDataConversionUtilities.ConvertValueToString(typeof(SpcfDecimal), price)
    + "\", as a query long at scale 2: " + SpcfDynamicEntityDataConversionUtilities.ConvertNonNullValueToQueryLong(typeof(SpcfDecimal), price, 2));

/// <summary>
/// Empty type whose only use is as the criteria class, named through typeof in the printed line.
/// </summary>
class Invoice
{
}
