/*
 * Defines one fixed column layout for a report-style grid of folder entities: id, entity name, who
 * last saved and who created each entity and when, short type name, state, and a hidden flag. Each
 * column sets its title, bound field name, alignment, sort and group permissions, width, the full
 * .NET type name of its values, and visibility. All columns are left-aligned, start unsorted and
 * wrap their text.
 */
using TorveNor.Data.ORMapper;
using TorveNor.Design.Properties;
using TorveNor.Design.Properties.Attributes;
using TorveNor.Design.Report;
using TorveNor.Design.Report.Service.Comunication;
using TorveNor.ServiceLayer;
using TorveNor.ServiceLayer.Actions;
using TorveNor.ServiceLayer.Services.Folder;
using TorveNor.ServiceLayer.Services.Portal;
using TorveNor.ServiceLayer.Services.ServiceProvider;
using TorveNor.ServiceLayer.Utilities;
using System;

namespace Decisions.Web.Mvc.Host.Models
{
    public static class FolderData
    {


        /// <summary>
        /// This is a public static mutable field, so every reader shares the same array and the
        /// same ReportColumnInfo instances, and a change made by one caller is seen by all. Id is
        /// bound but not visible. Hidden is visible and also marked IsHidden. Id, State and Hidden
        /// disallow sorting, and only Id and Hidden disallow grouping. ModifiedBy, CreatedBy, State
        /// and Hidden are 50 wide, the rest 100. ModifiedDate and CreatedOn are typed DateTime,
        /// Hidden bool, and the others string.
        /// </summary>
        public static ReportColumnInfo[] Columns = new ReportColumnInfo[] { 
                new ReportColumnInfo() { Title = "Id", FieldName = "Id", Alignment = TextAlignment.Left, AllowSort = false, SortingOrder = SortOrder.None, AllowGroup = false, Width = 100, FullTypeName=typeof(string).FullName, IsVisible= false,Wrapping = TextWrapping.Wrap },
                new ReportColumnInfo() { Title = "Entity Name", FieldName = "EntityName", Alignment = TextAlignment.Left, AllowSort = true, SortingOrder = SortOrder.None, AllowGroup =  true, Width = 100, FullTypeName=typeof(string).FullName, IsVisible= true,Wrapping = TextWrapping.Wrap },
                new ReportColumnInfo() { Title = "Last Saved By", FieldName = "ModifiedBy", Alignment = TextAlignment.Left, AllowSort = true, SortingOrder = SortOrder.None, AllowGroup = true, Width = 50, FullTypeName = typeof(string).FullName,IsVisible= true,Wrapping = TextWrapping.Wrap },
                new ReportColumnInfo() { Title = "Last Saved On", FieldName = "ModifiedDate", Alignment = TextAlignment.Left, AllowSort = true, SortingOrder = SortOrder.None, AllowGroup = true, Width = 100, FullTypeName = typeof(DateTime).FullName,IsVisible= true,Wrapping = TextWrapping.Wrap },
                new ReportColumnInfo() { Title = "Created By", FieldName = "CreatedBy", Alignment = TextAlignment.Left, AllowSort = true, SortingOrder = SortOrder.None, AllowGroup = true, Width = 50, FullTypeName = typeof(string).FullName ,IsVisible= true,Wrapping = TextWrapping.Wrap },
                new ReportColumnInfo() { Title = "Created On", FieldName = "CreatedOn", Alignment = TextAlignment.Left, AllowSort = true, SortingOrder = SortOrder.None, AllowGroup = true, Width = 100, FullTypeName = typeof(DateTime).FullName ,IsVisible= true,Wrapping = TextWrapping.Wrap },
                new ReportColumnInfo() { Title = "Short Type Name", FieldName = "ShortTypeName", Alignment = TextAlignment.Left, AllowSort = true, SortingOrder = SortOrder.None, AllowGroup = true, Width = 100, FullTypeName = typeof(string).FullName,IsVisible= true,Wrapping = TextWrapping.Wrap },
                new ReportColumnInfo() { Title = "State", FieldName = "State", Alignment = TextAlignment.Left, AllowSort = false, SortingOrder = SortOrder.None, AllowGroup = true, Width = 50, FullTypeName = typeof(string).FullName ,IsVisible= true,Wrapping = TextWrapping.Wrap },
                new ReportColumnInfo() { Title = "Hidden", FieldName = "Hidden", Alignment = TextAlignment.Left, AllowSort = false, SortingOrder = SortOrder.None, AllowGroup = false, Width = 50, FullTypeName = typeof(bool).FullName ,IsVisible= true,IsHidden=true,Wrapping = TextWrapping.Wrap }
          };



    }
}
