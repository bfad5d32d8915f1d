$ErrorActionPreference = 'Stop'
Add-Type -AssemblyName System.Windows.Forms, System.Drawing
. "$PSScriptRoot\Drive.ps1"
. "$PSScriptRoot\Discovery.ps1"
. "$PSScriptRoot\Core.ps1"

$form = New-Object System.Windows.Forms.Form
$form.Text = 'WoW Backup'
$form.Icon = New-Object System.Drawing.Icon "$PSScriptRoot\WoWBackup.ico"
$list = New-Object System.Windows.Forms.CheckedListBox
$list.Dock = 'Fill'
$list.CheckOnClick = $true
foreach ($install in Find-WoWInstall)
{
    [void] $list.Items.Add($install)
}

$button = New-Object System.Windows.Forms.Button
$button.Text = '백업'
$button.Dock = 'Bottom'
$button.Add_Click({
    if ($list.CheckedItems.Count -eq 0)
    {
        [void] [System.Windows.Forms.MessageBox]::Show('백업할 항목을 선택하세요.', 'WoW Backup')
        return
    }

    $destination = Join-Path ([Environment]::GetFolderPath('MyDocuments')) 'WoW Backup'
    $zips = foreach ($install in $list.CheckedItems)
    {
        Backup-WoWInstall -Path $install -Destination $destination
    }

    [void] [System.Windows.Forms.MessageBox]::Show(($zips -join [Environment]::NewLine), 'WoW Backup')
})
$form.Controls.Add($list)
$form.Controls.Add($button)
[void] $form.ShowDialog()
