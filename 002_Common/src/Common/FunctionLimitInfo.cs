/*
 * Row of the function limit table, read by a plain CsvParser with no key column.
 * FunctionLimitInfoParser indexes rows by Type, Key0 and Key1, and Condition selects which player
 * value is compared against Val.
 */
using MessagePack;
using System;
using Config;
using Config.Parser;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS8632 // '?' annotation outside a '#nullable' annotation context
#pragma warning disable CS9107 // Parameter is captured into the state of the enclosing type and its value is also passed to the base constructor

namespace Common
{
    [ConfigAttribute("Config/function_limit.csv", typeof(CsvParser<>), ParsePhase.Config)]
    public class FunctionLimitInfo : IConfig
    {
        [CsvColumnAttribute]
        public FunctionType Type;
        [CsvColumnAttribute]
        public int Key0;
        [CsvColumnAttribute]
        public int Key1;
        [CsvColumnAttribute]
        public LimitCondition Condition;
        [CsvColumnAttribute]
        public int Val;
    }
}
