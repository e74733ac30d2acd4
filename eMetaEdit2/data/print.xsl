<?xml version="1.0" encoding="utf-8"?>
<!--
  Layout print (ファイル > レイアウト印刷, FrmXsltPrint2) of the document being edited: one line per element,
  indented by its depth, with the text of each element that holds text.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8"/>

  <xsl:template match="*">
    <xsl:for-each select="ancestor::*">
      <xsl:text>  </xsl:text>
    </xsl:for-each>
    <xsl:value-of select="local-name()"/>
    <xsl:if test="text()[normalize-space()]">
      <xsl:text>: </xsl:text>
      <xsl:value-of select="normalize-space(.)"/>
    </xsl:if>
    <xsl:text>&#10;</xsl:text>
    <xsl:apply-templates select="*"/>
  </xsl:template>
</xsl:stylesheet>
