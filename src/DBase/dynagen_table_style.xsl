<?xml version="1.0" encoding="utf-8"?>
<!-- Turns MakeTableXml's DRGTable into an HTML table for Word's InsertXML: merges become rowspan and
     colspan, Align/style/bgcolor are carried over from rows and cells, the header rows go in thead. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" omit-xml-declaration="yes"/>

  <xsl:template match="/DRGTable">
    <html><body>
      <table border="1" style="border-collapse:collapse">
        <xsl:if test="Header">
          <thead><xsl:apply-templates select="Header/HeaderRow"/></thead>
        </xsl:if>
        <tbody><xsl:apply-templates select="Records/Record"/></tbody>
      </table>
    </body></html>
  </xsl:template>

  <xsl:template match="HeaderRow|Record">
    <tr>
      <xsl:copy-of select="@style|@bgcolor"/>
      <xsl:apply-templates select="HeaderCol|Data"/>
    </tr>
  </xsl:template>

  <xsl:template match="HeaderCol|Data">
    <td>
      <xsl:if test="@MergeRow|@MergeRowCount"><xsl:attribute name="rowspan"><xsl:value-of select="@MergeRow|@MergeRowCount"/></xsl:attribute></xsl:if>
      <xsl:if test="@MergeCol|@MergeColCount"><xsl:attribute name="colspan"><xsl:value-of select="@MergeCol|@MergeColCount"/></xsl:attribute></xsl:if>
      <xsl:if test="@Align"><xsl:attribute name="align"><xsl:value-of select="@Align"/></xsl:attribute></xsl:if>
      <xsl:copy-of select="@style|@bgcolor"/>
      <xsl:value-of select="."/>
    </td>
  </xsl:template>
</xsl:stylesheet>
